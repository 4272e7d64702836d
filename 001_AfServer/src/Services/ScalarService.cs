/*
 * Runs one scalar query against TasksDao when a request handler processes it. The answer is stored
 * in Result for the caller to read back. The operation and optional page number are fixed at
 * construction.
 */
using Af.Server.Services.Dao;
using SyvaRex.Server.Data.Core.Request;
using SyvaRex.Server.Services.SystemRemote;
using TasksDao = Af.Server.Services.Dao.TasksDao;
using SessionContext = SyvaRex.Server.Services.SystemRemote.SessionContext;

namespace Af.Server.Services
{
    public class ScalarService : IServiceProcessor
    {
        readonly TasksDao.ScalarOperations _ScalarOperation;
        readonly int _PageNum;
        public object Result { get; set; }

        public ScalarService(TasksDao.ScalarOperations scalarOperation)
        {
            _ScalarOperation = scalarOperation;
        }

        public ScalarService(TasksDao.ScalarOperations scalarOperation, int pageNum)
        {
            _ScalarOperation = scalarOperation;
            _PageNum = pageNum;
        }

        public void Process()
        {
            TasksDao dao = new TasksDao(SessionContext.SessionProvider.GetSession());

            // Page number 0 means no page. For example, ScalarService(op, 0) behaves like
            // ScalarService(op), while ScalarService(op, 3) calls GetScalarValue(op, 3).
            Result = _PageNum == 0
                         ? dao.GetScalarValue(_ScalarOperation)
                         : dao.GetScalarValue(_ScalarOperation,
                                              _PageNum);
        }
    }
}
