/*
 * One user as read from CDAProject1047's join of User and UserDetail1047. The joined Company and
 * Phone columns have no property here. UserDetail is filled instead by a separate key lookup and
 * stays null for a user with no detail row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

using Welravia.Library.Entities;

namespace Project1047.Business.Entities
{
    [Serializable]
    public class CUserItem1047 : CEntityBase
    {
        [Key]
        public int UserID { get; set; }
        public string Username { get; set; }
        public string Email { get; set; }
        public bool IsDeleted { get; set; }
        public bool IsRequestAccessEmail { get; set; }
        public int RoleID { get; set; }
        public CEUserDetail1047 UserDetail { get; set; }
    }

    [Serializable]
    public class CUserItem1047s : List<CUserItem1047> { }

    public enum enColCUserItem1047 { NONE, UserID, Username, Email, IsDeleted, IsRequestAccessEmail, RoleID }
}
