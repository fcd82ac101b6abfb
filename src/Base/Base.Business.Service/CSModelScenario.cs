/*
 * Passes model scenario saves, deletes and key lookups straight to CDAModelScenario, which works
 * on the table ModelScenario.
 */
using System;

using Welravia.Library.Utils;
using Welravia.Library.Entities;

using Base.Business.Entities;
using Base.Data.DataAccess;

namespace Base.Business.Service
{
    [Serializable]
    public class CSModelScenario
    {
        /// <summary>
        /// Inserts when the scenario's TransactionID is 0; otherwise it updates only the version
        /// that was read. Either way it returns the row as reloaded.
        /// </summary>
        public virtual CEModelScenario Save(int AuthUserID, CEAppSettings appSettings, CEModelScenario ModelScenario, string saveComment, CConnectionTx cnnTx, bool deepSave)
        {
            return new CDAModelScenario().Save(AuthUserID, ModelScenario, cnnTx);
        }

        /// <summary>
        /// Throws DBConcurrencyException when the stored TransactionID no longer equals the
        /// scenario's.
        /// </summary>
        public virtual void Delete(int AuthUserID, CEAppSettings appSettings, CEModelScenario ModelScenario, CConnectionTx cnnTx)
        {
            new CDAModelScenario().Delete(AuthUserID, ModelScenario, cnnTx);
        }

        /// <summary>
        /// Gives null when no scenario has that ID.
        /// </summary>
        public virtual CEModelScenario GetByPrimaryKey(int AuthUserID, int ScenarioID, bool Deep_Load)
        {
            return new CDAModelScenario().GetByPrimaryKey(AuthUserID, ScenarioID);
        }
    }
}
