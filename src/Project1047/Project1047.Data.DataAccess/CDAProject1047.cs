/*
 * Reads users through a subquery that left-joins each User row to its UserDetail1047 row. The
 * results are filtered by flags, exact username or email, a free-text search and the acting user's
 * role, and then each user's detail is loaded by key. The class also reads the modification key
 * kept by the schema's triggers. It queries model scenarios through CDAModelScenario with optional
 * filters.
 */
using System;

using Base.Business.Entities;
using Base.Data.DataAccess;

using Project1047.Business.Entities;

namespace Project1047.Data.DataAccess
{
    public class CDAProject1047 : CDataAccess<CUserItem1047, CUserItem1047s, enColCUserItem1047>
    {
        protected override string Table
        {
            // The LEFT JOIN keeps users that have no detail and makes Company and Phone available
            // to the search.
            get { return "(SELECT u.*, d.Company, d.Phone FROM User u LEFT JOIN UserDetail1047 d ON d.UserID = u.UserID)"; }
        }

        //IsDeleted and IsRequestAccessEmail filter when 0 or 1; IsFilterRoleAccess 1: no RoleID below the auth user's
        public CUserItem1047s UserGetByForeignKeyFilterV2(int AuthUserID, int IsDeleted, string Username, string Email, int IsRequestAccessEmail,
            string Search, int IsFilterRoleAccess, enColCUserItem1047 SortColumn, bool SortAscending, int PageSize, int PageNum)
        {
            // E.g. IsDeleted -1 skips that filter, while 0 keeps only rows where it is 0. An empty
            // or null Username or Email skips its test, and an empty Search gives '%%'. Auth user
            // 1 with RoleID 1 and IsFilterRoleAccess 1 keeps users whose RoleID is 1 or more.
            CUserItem1047s users = Select(null, "(@p0 NOT IN (0, 1) OR IsDeleted = @p0) AND (ifnull(@p1, '') = '' OR Username = @p1)"
                + " AND (ifnull(@p2, '') = '' OR Email = @p2) AND (@p3 NOT IN (0, 1) OR IsRequestAccessEmail = @p3)"
                + " AND (@p4 = '%%' OR Username LIKE @p4 OR Email LIKE @p4 OR Company LIKE @p4 OR Phone LIKE @p4)"
                + " AND (@p5 <> 1 OR RoleID >= (SELECT RoleID FROM User WHERE UserID = @p6))",
                SortColumn, SortAscending, PageSize, PageNum, IsDeleted, Username, Email, IsRequestAccessEmail, "%" + Search + "%", IsFilterRoleAccess, AuthUserID);
            var details = new CDAUserDetail1047();
            foreach (CUserItem1047 user in users)
                user.UserDetail = details.GetByPrimaryKey(AuthUserID, user.UserID);
            return users;
        }

        //counted up by the schema's triggers at each change of User or UserDetail1047
        public string GetUserModificationKey(int AuthUserID)
        {
            // Reads the first row's ModificationKey; no row or a NULL gives an empty string.
            return Convert.ToString(Scalar(null, "SELECT ModificationKey FROM UserModification"));
        }

        //ShareTypeID 0, null and an empty ModelID do not filter; Name matches a part of the name
        public CEModelScenarios ModelScenarioGetByForeignKey1047(int AuthUserID, Int16 ShareTypeID, int? UserID, int? IsDefault, string ModelID,
            string Name, enColModelScenario SortColumn, bool SortAscending, int PageSize, int PageNum)
        {
            // E.g. ShareTypeID 0, UserID 1, IsDefault null, ModelID "" and Name "" keep every
            // scenario of user 1. ifnull lets a scenario with a NULL name match the empty search.
            return new CDAModelScenario().Select(null, "(@p0 = 0 OR ShareTypeID = @p0) AND (@p1 IS NULL OR UserID = @p1)"
                + " AND (@p2 IS NULL OR IsDefault = @p2) AND (ifnull(@p3, '') = '' OR ModelID = @p3) AND ifnull(Name, '') LIKE @p4",
                SortColumn, SortAscending, PageSize, PageNum, ShareTypeID, UserID, IsDefault, ModelID, "%" + Name + "%");
        }
    }
}
