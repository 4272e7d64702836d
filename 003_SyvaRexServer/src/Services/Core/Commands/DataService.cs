/*
 * Runs a predicate query against the persistence layer when Process is called and keeps the
 * matched rows for the caller to read afterwards through Result. The two-type variant maps each
 * matched TSource to TResult; the single-type variant returns the entities themselves. Result
 * stays null until Process has run.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using SyvaRex.Server.Data.Core.Request;
using SyvaRex.Server.Services.Core.Dao;

namespace SyvaRex.Server.Services.Core.Commands {
    public class DataService<TSource, TResult> : IServiceProcessor {
        private readonly Expression<Func<TSource, Boolean>> _Predicate;
        private IList<TResult> _Result;

        public DataService(Expression<Func<TSource, Boolean>> predicate) {
            _Predicate = predicate;
        }

        public void Process() {
            var entityDao = new EntityDao();
            // A new EntityDao is created on each call, so every Process run uses whatever session
            // GetSession supplies at that moment.
            _Result = entityDao.GetData<TSource, TResult>(_Predicate);
        }

        public IList<TResult> Result {
            get { return _Result; }
        }
    }

    public class DataService<TSource> : IServiceProcessor {
        private readonly Expression<Func<TSource, Boolean>> _Predicate;
        private IList<TSource> _Result;

        public DataService(Expression<Func<TSource, Boolean>> predicate) {
            _Predicate = predicate;
        }

        public void Process() {
            var entityDao = new EntityDao();
            _Result = entityDao.GetData(_Predicate);
        }

        public IList<TSource> Result {
            get { return _Result; }
        }
    }
}
