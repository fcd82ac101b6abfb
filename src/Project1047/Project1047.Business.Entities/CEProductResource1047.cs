/*
 * A product resource row of the table ProductResource1047, keyed by ProductResourceID, which the
 * database assigns when it is saved as 0. Name and Url are the text columns that keyword searches
 * look through.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

using Welravia.Library.Entities;

namespace Project1047.Business.Entities
{
    [Serializable]
    public class CEProductResource1047 : CEntityBase
    {
        [Key]
        public int ProductResourceID { get; set; }
        public string Name { get; set; }
        public string Url { get; set; }
    }

    [Serializable]
    public class CEProductResource1047s : List<CEProductResource1047> { }

    public enum enColProductResource1047 { NONE, ProductResourceID, Name, Url }
}
