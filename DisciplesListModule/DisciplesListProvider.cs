/*
 * Loads disciples from a text file in which each line is "First,Last". The parameterless
 * constructor uses Disciples.txt in the application's base directory, and the other constructor
 * accepts any path. GetAll does its work on the caller's thread and calls exactly one of its two
 * callbacks before it returns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using ApplicationCommon.Models;
using UIServiceContracts;

namespace Modules.DisciplesListModule {
    [Export(typeof(IDisciplesListProvider))]
    public class DisciplesListProvider : IDisciplesListProvider {
        readonly string path;
        public DisciplesListProvider() : this(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Disciples.txt")) { }
        public DisciplesListProvider(string path) {
            this.path = path;
        }
        public void GetAll(Action<IEnumerable<DiscipleInfo>> resultCallback, Action<Exception> errorCallback) {
            SearchResult<IEnumerable<DiscipleInfo>> result;
            try {
                // ToList forces every line to be parsed inside the try. "Simon,Peter,Rock" gives
                // Peter as the last name, because extra fields are dropped. An empty line or
                // "Simon" splits into one element, so names[1] throws IndexOutOfRangeException,
                // which is reported like a missing file.
                var disciples = File.ReadAllLines(path).Select(line => line.Split(','))
                    .Select(names => new DiscipleInfo { FirstName = names[0], LastName = names[1] }).ToList();
                result = new SearchResult<IEnumerable<DiscipleInfo>>(disciples, null);
            } catch (Exception ex) {
                result = new SearchResult<IEnumerable<DiscipleInfo>>(null, ex);
            }
            // The callbacks run outside the try, so an exception thrown by resultCallback reaches
            // the caller and is not turned into an errorCallback.
            if (result.Error != null) {
                errorCallback(result.Error);
            } else {
                resultCallback(result.Package);
            }
        }
    }
}
