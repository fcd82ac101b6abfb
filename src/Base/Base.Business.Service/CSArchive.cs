/*
 * Stores archive snapshots and writes an entity's archives out through CLibraryUtils.LogEntity.
 * LogArchives finds the archives by the item's class name and key value, logs each one under the
 * given folder, and may then delete them with the same connection object.
 */
using System;

using Welravia.Library.Utils;
using Welravia.Library.Entities;

using Base.Business.Entities;
using Base.Data.DataAccess;

namespace Base.Business.Service
{
    [Serializable]
    public class CSArchive
    {
        public virtual CEArchive Save(int AuthUserID, CEArchive archive, string saveComment, CConnectionTx cnnTx)
        {
            return new CDAArchive().Save(AuthUserID, archive, cnnTx);
        }

        //logs each archive of the item under the folder and, when deleteArchives, removes them
        public virtual void LogArchives(int AuthUserID, CEAppSettings appSettings, CEntityBase item, string folder, bool deleteArchives, CConnectionTx cnnTx)
        {
            var da = new CDAArchive();
            // NONE sorts by ArchiveID and PageSize 0 returns all rows; the two trailing values
            // become @p0 and @p1.
            CEArchives archives = da.Select(cnnTx, "EntityName = @p0 AND EntityID = @p1", enColArchive.NONE, true, 0, 0,
                item.GetType().Name, CEntityBase.KeyOf(item.GetType()).GetValue(item));
            foreach (CEArchive archive in archives)
                CLibraryUtils.LogEntity(appSettings, archive, folder);
            if (deleteArchives)
                da.Delete(AuthUserID, archives, cnnTx);
        }
    }
}
