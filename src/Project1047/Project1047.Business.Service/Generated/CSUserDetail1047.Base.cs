/*
 * Generated service for user detail records that wraps CDAUserDetail1047 with transaction handling
 * and archiving. The full Save and both Delete paths resolve a connection transaction and write an
 * archive record through CSArchive when the record asks for one. They commit on success, roll back
 * and rethrow on failure, and close the transaction last. Shorter overloads only fill in a null
 * transaction or a false deepSave and forward. Lookups by key, by User_ID and by keyword, as well
 * as the action methods, each build a data-access object and return its result unchanged.
 */
using System;

using Welravia.Library.Utils;
using Welravia.Library.Entities;
using Welravia.Web.Utils;

using Base.Business.Entities;
using Base.Data.DataAccess;
using Base.Business.Service;

using Project1047.Business.Entities;
using Project1047.Data.DataAccess;

namespace Project1047.Business.Service.Generated
{
	public class CSUserDetail1047Base
	{
		/// <summary>
		/// Each short overload forwards to the six-argument Save, supplying null when no cnnTx is
		/// given and false when no deepSave is given.
		/// </summary>
		public virtual CEUserDetail1047 Save(int AuthUserID, CEAppSettings appSettings, CEUserDetail1047 UserDetail1047, string saveComment)
        {
            return Save(AuthUserID, appSettings, UserDetail1047, saveComment, null, false);
        }
        public virtual CEUserDetail1047 Save(int AuthUserID, CEAppSettings appSettings, CEUserDetail1047 UserDetail1047, string saveComment, bool deepSave)
        {
			return Save(AuthUserID, appSettings, UserDetail1047, saveComment, null, deepSave);
		}
		
		public virtual CEUserDetail1047 Save(int AuthUserID, CEAppSettings appSettings, CEUserDetail1047 UserDetail1047, string saveComment, CConnectionTx cnnTx)
        {
            return Save(AuthUserID, appSettings, UserDetail1047, saveComment, cnnTx, false);
        }
        /// <summary>
        /// CSProject1047.saveUser calls CDAUserDetail1047.Save directly rather than this method, so
        /// detail saves made there do not go through the archive step below.
        /// </summary>
        public virtual CEUserDetail1047 Save(int AuthUserID, CEAppSettings appSettings, CEUserDetail1047 UserDetail1047, string saveComment, CConnectionTx cnnTx, bool deepSave)
		{
		    // The data-access save and the optional archive save both run on this resolved
		    // transaction and are committed or rolled back as one unit.
		    cnnTx = CConnectionTx.GetConnectionTx(cnnTx);
		    try
			{
				var da = new CDAUserDetail1047();

				CEUserDetail1047 retItem = da.Save(AuthUserID, UserDetail1047, cnnTx);
				// The returned record, not the argument, is checked and archived, so the archive
				// carries the TransactionID and state that the data layer gave back.
				if (retItem.ShouldArchive())
				{
					// saveComment is stored on the archive record itself, and the TransactionID is
					// converted with CLibraryUtils.ForceInt before being passed in.
					var archive = new CEArchive(retItem, CLibraryUtils.ForceInt(retItem.TransactionID), saveComment);
					// This resolves to the project's own CSArchive in
					// Project1047.Business.Service, the enclosing namespace, ahead of the base
					// class imported by using.
					archive = new CSArchive().Save(AuthUserID, archive, "", cnnTx);
				}

				// Reached only when both writes succeed; otherwise the catch rolls back and
				// rethrows, and the finally closes the transaction either way.
				cnnTx.Commit();
                
				return retItem;
			}
			catch (Exception ex)
			{
				cnnTx.Rollback();
                throw ex;
            }
			finally
			{
				cnnTx.Close();
			}
		}

        public virtual void Delete(int AuthUserID, CEAppSettings appSettings, CEUserDetail1047 UserDetail1047)
        {
            // A null transaction sends the call to the overload below, which then commits or rolls
            // back and closes by itself.
            Delete(AuthUserID, appSettings, UserDetail1047, null);
        }
        /// <summary>
        /// Removes one user detail in a single transaction. It archives the record first with the
        /// comment "Deleted" when ShouldArchive allows, logs the record under Deleted\, records its
        /// archives, and only then deletes the row.
        /// </summary>
        public virtual void Delete(int AuthUserID, CEAppSettings appSettings, CEUserDetail1047 UserDetail1047, CConnectionTx cnnTx)
        {
            cnnTx = CConnectionTx.GetConnectionTx(cnnTx);
            try
            {
				// Archiving and logging precede the row delete, so an exception in any of them
				// means the row is never deleted and earlier writes are rolled back.
				if (UserDetail1047.ShouldArchive())
				{
					CEArchive archive = new CEArchive(UserDetail1047, CLibraryUtils.ForceInt(UserDetail1047.TransactionID), "Deleted");
					archive = new CSArchive().Save(AuthUserID, archive, "", cnnTx);
				}
				CLibraryUtils.LogEntity(appSettings, UserDetail1047, "Deleted\\");
				// LogArchives runs for every deleted record, including those for which
				// ShouldArchive returned false.
				new CSArchive().LogArchives(AuthUserID, appSettings, UserDetail1047, "Deleted\\", true, cnnTx);

                var da = new CDAUserDetail1047();
                da.Delete(AuthUserID, UserDetail1047, cnnTx);
                cnnTx.Commit();
            }
            catch (Exception ex)
            {
                cnnTx.Rollback();
                throw ex;
            }
            finally
            {
                cnnTx.Close();
            }
        }

        public virtual void Delete(int AuthUserID, CEAppSettings appSettings, CEUserDetail1047s UserDetail1047s)
        {
            Delete(AuthUserID, appSettings, UserDetail1047s, null);
        }
        /// <summary>
        /// Archives and logs each record one at a time, then removes all of them with a single
        /// data-access delete and one commit. An empty collection still reaches the delete call. A
        /// null collection throws inside the try and is rolled back.
        /// </summary>
        public virtual void Delete(int AuthUserID, CEAppSettings appSettings, CEUserDetail1047s UserDetail1047s, CConnectionTx cnnTx)
        {
            cnnTx = CConnectionTx.GetConnectionTx(cnnTx);
            try
			{
                foreach(CEUserDetail1047 item in UserDetail1047s)
				{
					if (item.ShouldArchive())
					{
						CEArchive archive = new CEArchive(item, CLibraryUtils.ForceInt(item.TransactionID), "Deleted");
						archive = new CSArchive().Save(AuthUserID, archive, "", cnnTx);
					}
					CLibraryUtils.LogEntity(appSettings, item, "Deleted\\");
					new CSArchive().LogArchives(AuthUserID, appSettings, item, "Deleted\\", true, cnnTx);
				}

                var da = new CDAUserDetail1047();
                da.Delete(AuthUserID, UserDetail1047s, cnnTx);
                cnnTx.Commit();
            }
            catch (Exception ex)
            {
                cnnTx.Rollback();
                throw ex;
            }
            finally
            {
                cnnTx.Close();
            }
        }

        public virtual CEUserDetail1047 GetByPrimaryKey(int AuthUserID, int User_ID)

        {
            CDAUserDetail1047 da = new CDAUserDetail1047();
            return da.GetByPrimaryKey(AuthUserID, User_ID);
        }

        public virtual CEUserDetail1047 GetByPrimaryKey(int AuthUserID, int User_ID, bool Deep_Load)
        {
            CDAUserDetail1047 da = new CDAUserDetail1047();
            return da.GetByPrimaryKey(
                AuthUserID, User_ID                );
        }

        /// <summary>
        /// Lists the details for User_ID with sort column NONE, ascending order, and 0 for both
        /// page size and page number.
        /// </summary>
        public virtual CEUserDetail1047s GetByForeignKey(int AuthUserID, int User_ID)
        {
            CDAUserDetail1047 da = new CDAUserDetail1047();
            return da.GetByForeignKey(AuthUserID, User_ID, enColUserDetail1047.NONE, true, 0, 0);
        }
        public virtual CEUserDetail1047s GetByForeignKey(int AuthUserID, int User_ID, enColUserDetail1047 SortColumn, bool SortAscending, int PageSize, int PageNum)
        {
            CDAUserDetail1047 da = new CDAUserDetail1047();

			return da.GetByForeignKey(
				AuthUserID, User_ID, SortColumn, SortAscending, PageSize, PageNum);
        }
        

        /// <summary>
        /// Keyword comes before the paging and sort arguments here, and that order is kept in the
        /// data-access call.
        /// </summary>
        public virtual CEUserDetail1047s GetSearchByForeignKey(int AuthUserID, int User_ID, string Keyword, int PageSize, int PageNum, enColUserDetail1047 SortColumn, bool SortAscending)
        {
            CDAUserDetail1047 da = new CDAUserDetail1047();
            return da.GetSearchByForeignKey(
                AuthUserID, User_ID, Keyword, PageSize, PageNum, SortColumn, SortAscending);
        }


        public virtual CEUserDetail1047s GetAll(int AuthUserID)
        {
            CDAUserDetail1047 da = new CDAUserDetail1047();
            return da.GetAll(AuthUserID);
        }

        

        public virtual CEUserDetail1047s GetSearch(int AuthUserID, string Keyword, int PageSize, int PageNum)
        {
            CDAUserDetail1047 da = new CDAUserDetail1047();
            return da.GetSearch(AuthUserID, Keyword, PageSize, PageNum);
        }


        public virtual CEUserDetail1047s GetSearchTop(int AuthUserID, string Keyword, int TopNum)
        {
            CDAUserDetail1047 da = new CDAUserDetail1047();
            return da.GetSearchTop(AuthUserID, Keyword, TopNum);
        }

        public virtual CValidationResult Validate(int AuthUserID, CEUserDetail1047 UserDetail1047)
        {
            CValidationResult results = new CValidationResult();

            return results;
        }

        /// <summary>
        /// These action methods build a new data-access object on each call and hand back its
        /// result without change, returning either one entity or a collection.
        /// </summary>
        public virtual CEUserDetail1047 PerformActionSingle(int AuthUserID, CEAppSettings appSettings, IServiceAction action)
        {
            CDAUserDetail1047 da = new CDAUserDetail1047();
            return da.PerformActionSingle(AuthUserID, action);
        }

        public virtual CEUserDetail1047s PerformActionMultiple(int AuthUserID, CEAppSettings appSettings, IServiceAction action)
        {
            CDAUserDetail1047 da = new CDAUserDetail1047();
            return da.PerformActionMultiple(AuthUserID, action);
        }

        public virtual CEntityBase PerformActionSingleCustom(int AuthUserID, CEAppSettings appSettings, IServiceAction action)
        {
            CDAUserDetail1047 da = new CDAUserDetail1047();
            return da.PerformActionSingleCustom(AuthUserID, action);
        }

        public virtual CEntityArrayReturn PerformActionMultipleCustom(int AuthUserID, CEAppSettings appSettings, IServiceAction action)
        {
            CDAUserDetail1047 da = new CDAUserDetail1047();
            return da.PerformActionMultipleCustom(AuthUserID, action);
        }

        /// <summary>
        /// This overload and the next pass the caller's cnnTx to the data layer and never commit,
        /// roll back or close it, leaving that to the caller.
        /// </summary>
        public virtual CEntityBase PerformActionSingleCustom(int AuthUserID, CEAppSettings appSettings, IServiceAction action, CConnectionTx cnnTx)
        {
            var da = new CDAUserDetail1047();
            return da.PerformActionSingleCustom(AuthUserID, action, cnnTx);
        }

        public virtual CEntityArrayReturn PerformActionMultipleCustom(int AuthUserID, CEAppSettings appSettings, IServiceAction action, CConnectionTx cnnTx)
        {
            var da = new CDAUserDetail1047();
            return da.PerformActionMultipleCustom(AuthUserID, action, cnnTx);
        }



        
	}
}
