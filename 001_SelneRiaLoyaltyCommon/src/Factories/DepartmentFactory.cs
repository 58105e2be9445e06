/*
 * Serves lazily loaded Department rows, looked up by code or ID in the loaded Models. Their
 * categories are found through the category factory by DepartmentID.
 */
using SelneRia.CustomExtension.Framework.Data;
using SelneRia.Loyalty.Common.PosModels;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelneRia.Loyalty.Common.Factories {

    public class DepartmentFactory : LoyaltyFactoryBase<DepartmentModel> {

        #region Public Properties

        public override bool LazyLoad {
            get { return true; }
        }

        #endregion Public Properties

        public DepartmentModel GetDepartmentByCode(string code) {
            // An exact, case-sensitive match on Code that returns the first hit or null.
            return Models.FirstOrDefault(o => o.Code == code);
        }

        #region Public Methods

        public IEnumerable<CategoryModel> GetChildren(int departmentId) {
            return ModelHelper.GetFactory<CategoryModel>().Models.Where(o => o.DepartmentID == departmentId);
        }

        #endregion Public Methods

        #region Protected Methods

        protected override string GetTableName() {
            return "Department";
        }

        protected override DepartmentModel OnGetItemByKey(object key) {
            return Models.FirstOrDefault(o => o.ID.Equals(key));
        }

        #endregion Protected Methods
    }
}
