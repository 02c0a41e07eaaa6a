/*
 * Pairs a result value with an exception, both fixed at construction and exposed read-only.
 */
using System;

namespace UIServiceContracts
{
    public class SearchResult<T>
    {
        private readonly T package;
        private readonly Exception error;

        public T Package { get { return package; } }
        public Exception Error { get { return error; } }

        /// <summary>
        /// Neither argument is checked, so either or both may be null.
        /// </summary>
        public SearchResult(T package, Exception error)
        {
            this.package = package;
            this.error = error;
        }
    }
}
