/*
 * The company and phone of one user, stored in UserDetail1047 under that user's own UserID. Only a
 * key of 0 is left to the database, so a saved detail keeps the UserID its caller sets.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

using Welravia.Library.Entities;

namespace Project1047.Business.Entities
{
    [Serializable]
    public class CEUserDetail1047 : CEntityBase
    {
        [Key]
        public int UserID { get; set; }
        public string Company { get; set; }
        public string Phone { get; set; }
    }

    [Serializable]
    public class CEUserDetail1047s : List<CEUserDetail1047> { }

    public enum enColUserDetail1047 { NONE, UserID, Company, Phone }
}
