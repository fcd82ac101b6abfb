/*
 * Describes one model scenario row keyed by ScenarioID, a list type for passing several at once,
 * and an enum naming its columns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

using Welravia.Library.Entities;

namespace Base.Business.Entities
{
    [Serializable]
    public class CEModelScenario : CEntityBase
    {
        [Key]
        public int ScenarioID { get; set; }
        public short ShareTypeID { get; set; }
        public int? UserID { get; set; }
        public int? IsDefault { get; set; }
        public string ModelID { get; set; }
        public string Name { get; set; }
    }

    [Serializable]
    public class CEModelScenarios : List<CEModelScenario> { }

    /// <summary>
    /// NONE is first, so it holds 0 and is the enum's default value.
    /// </summary>
    public enum enColModelScenario { NONE, ScenarioID, ShareTypeID, UserID, IsDefault, ModelID, Name }
}
