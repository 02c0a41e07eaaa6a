/*
 * Delivers DiscipleInfo items to a result callback, or failures to an error callback.
 */
using System;
using System.Collections.Generic;
using ApplicationCommon.Models;

namespace UIServiceContracts
{
    public interface IDisciplesListProvider
    {
        void GetAll(Action<IEnumerable<DiscipleInfo>> resultCallback, Action<Exception> errorCallback);
    }
}
