/*
 * Project service for product resources: it inherits all save, delete, lookup and action methods
 * from the generated base, adding only a constructor.
 */
using System;

using Welravia.Library.Utils;
using Welravia.Library.Entities;
using Welravia.Web.Utils;

using Base.Business.Entities;
using Base.Business.Service;

using Project1047.Business.Entities;
using Project1047.Data.DataAccess;

namespace Project1047.Business.Service
{
    [Serializable]
    public class CSProductResource1047 : Project1047.Business.Service.Generated.CSProductResource1047Base
    {
        public CSProductResource1047() : base() { }
    }
}
