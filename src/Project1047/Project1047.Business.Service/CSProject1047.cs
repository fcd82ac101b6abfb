/*
 * Project-specific business service that plugs into the shared entity-layer handler. Its Save hook
 * sends user items to a helper that also stores the attached user detail, and several methods pass
 * filtered user and model scenario queries straight to the project data-access class. Save and
 * SyncOfflineModelScenarios each resolve a connection transaction and run their writes through it.
 * They commit on success, roll back and rethrow on any exception, and close the transaction in
 * every case. SyncOfflineModelScenarios applies all deletions before any saves, so one failure
 * anywhere rolls back the whole offline batch.
 */
using System;
using System.Linq;

using Base.Business.Entities;
using Base.Business.Service;

using Project1047.Business.Entities;
using Project1047.Data.DataAccess;

using Welravia.Library.Utils;
using Welravia.Library.Entities;
using Welravia.Web.Utils;
using Project1047.Business.Service;
using WebApplication.Base;
using System.Web;
using System.Web.Mvc;

namespace Project1047.Business.Service
{
    [System.Serializable]
    public class CSProject1047 : ICustomEntityLayerHandler
    {
        public Action<string> ClearCacheByKey { get; set; }

        //this function will be called after an object is retrieved from database, but before it's returned to controller
        public void PopulateGetByPrimaryKey(int AuthUserID, object AppSettings, object Item, bool DeepLoad)
        {
        }
        //this function will be called before an object is saved to database
        //put project specific overrides here
        public object Save(int AuthUserID, object AppSettings, bool IsAddNew, object Item, string SaveComment, CConnectionTx CnnTx, bool DeepSave)
        {
            // GetConnectionTx resolves the transaction that the user detail save below runs in;
            // this method then commits or rolls it back and closes it itself.
            CnnTx = CConnectionTx.GetConnectionTx(CnnTx);
            try
            {
                //NOTE: The following code is set to automatically call service sub-functions,
                // Notice the call down to each function for different types. Add new service
                // calls here if you want C# logic to be called from your javascript ServiceReference

                if (Item is CUserItem1047)
                    Item = saveUser(AuthUserID, AppSettings, IsAddNew, (CUserItem1047)Item, SaveComment, CnnTx, DeepSave);
                CnnTx.Commit();

                return Item;
            }
            catch (Exception e)
            {
                CnnTx.Rollback();
                throw e;
            }
            finally
            {
                CnnTx.Close();
            }
        }
        /// <summary>
        /// Stores the user's detail record through the data-access layer inside the caller's
        /// transaction and returns the same user item, now holding the detail object the save
        /// returned.
        /// </summary>
        private object saveUser(int AuthUserID, object AppSettings, bool IsAddNew, CUserItem1047 Item, string SaveComment, CConnectionTx CnnTx, bool DeepSave)
        {

            // All three conditions must hold, so a shallow save, a UserID of 0 or a missing detail
            // leaves the item untouched. For example, UserID 12 with a detail and DeepSave true
            // saves that detail under UserID 12.
            if (DeepSave && Item.UserID != 0 && Item.UserDetail != null)
            {
                var da = new CDAUserDetail1047();
                // Copies the user's key onto the detail before saving, so the stored detail points
                // at this user whatever UserID it carried before.
                Item.UserDetail.UserID = Item.UserID;
                Item.UserDetail = da.Save(AuthUserID, Item.UserDetail, CnnTx);
            }

            return Item;
        }

        /// <summary>
        /// Passes every filter, sort and paging argument through in the same order to
        /// CDAProject1047 and returns its result as is.
        /// </summary>
        public CUserItem1047s UserGetByForeignKeyFilterv2(int AuthUserID, int IsDeleted, string Username, string Email, int IsRequestAccessEmail, string Search, int IsFilterRoleAccess, enColCUserItem1047 SortColumn, bool SortAscending, int PageSize, int PageNum)
        {
            CDAProject1047 da = new CDAProject1047();
            return da.UserGetByForeignKeyFilterV2(AuthUserID, IsDeleted, Username, Email, IsRequestAccessEmail,
                Search, IsFilterRoleAccess, SortColumn, SortAscending, PageSize, PageNum);
        }

        /// <summary>
        /// Fetches the modification key for the given user from CDAProject1047 with no further
        /// processing.
        /// </summary>
        public string GetUserModificationKey(int AuthUserID)
        {
            CDAProject1047 da = new CDAProject1047();
            return da.GetUserModificationKey(AuthUserID);
        }
        /// <summary>
        /// The nullable UserID and IsDefault filters are passed through as given, so a null reaches
        /// the data layer unchanged alongside the share type, model, name, sort and paging values.
        /// </summary>
        public CEModelScenarios ModelScenarioGetByForeignKey1047(int AuthUserID, Int16 ShareTypeID, int? UserID, int? IsDefault, string ModelID
            , string Name, enColModelScenario SortColumn, bool SortAscending, int PageSize, int PageNum)
        {
            CDAProject1047 da = new CDAProject1047();
            return da.ModelScenarioGetByForeignKey1047(AuthUserID, ShareTypeID, UserID, IsDefault, ModelID, Name, 
                SortColumn, SortAscending, PageSize, PageNum);
        }
        /// <summary>
        /// Applies an offline client's changes in one transaction and returns the updated
        /// collection, with each element replaced by its saved version. For example, deleted IDs
        /// [0, 5] plus two updates skip ID 0, delete 5, then save both updates under the comment
        /// "offline sync". Either collection may be null and is then skipped; a null
        /// updatedScenarios is returned as null.
        /// </summary>
        public CEModelScenarios SyncOfflineModelScenarios(int AuthUserID, CEAppSettings appSettings, CEModelScenarios updatedScenarios,
            CEModelScenarios deletedScenarios, CConnectionTx cnnTx, bool deepSave)
        {
            cnnTx = CConnectionTx.GetConnectionTx(cnnTx);
            try
            {
                // One scenario service instance handles every delete, reload and save below, and
                // each delete and save gets the same cnnTx.
                CSModelScenario s = new CSModelScenario();
                
                if (deletedScenarios != null)
                {
                    foreach (var deletedScenario in deletedScenarios)
                    {
                        // Scenarios whose ScenarioID is 0 are skipped and never deleted.
                        if (deletedScenario.ScenarioID != 0)
                        {
                            try
                            {
                                s.Delete(AuthUserID, appSettings, deletedScenario, cnnTx);
                            }
                            catch (Exception)
                            {
                                // If deleting the client's copy throws, that exception is
                                // swallowed, the scenario is reloaded by its ID with deepSave as
                                // the load flag, and the loaded item is deleted instead. If
                                // nothing is found the entry is passed over. A second failure here
                                // escapes to the outer catch and rolls back everything.
                                var item = s.GetByPrimaryKey(AuthUserID, deletedScenario.ScenarioID, deepSave);
                                if (item != null && item.ScenarioID != 0)
                                {
                                    s.Delete(AuthUserID, appSettings, item, cnnTx);
                                }
                            }
                        }
                    }
                }
                if (updatedScenarios != null)
                {
                    for (int i = 0; i < updatedScenarios.Count; i++ )
                    {
                        // Each slot is overwritten with the object the save returns, so the
                        // returned collection holds the saved versions in the original order.
                        updatedScenarios[i] = s.Save(AuthUserID, appSettings, updatedScenarios[i], "offline sync", cnnTx, deepSave);
                    }
                }
                // Commit comes only after every delete and save has succeeded; any exception
                // before it rolls back the whole batch and is rethrown to the caller.
                cnnTx.Commit();
                return updatedScenarios;

            }
            catch (Exception)
            {
                cnnTx.Rollback();
                throw;
            }
            finally
            {
                cnnTx.Close();
            }

        }
    }

}
