/*
 * Reads POS categories from the Category table. Categories are looked up by ID or by an exact,
 * case-sensitive Code among the loaded models, and a category's department is resolved through the
 * department factory.
 */
using SelneRia.CustomExtension.Framework.Data;
using System;
using System.Linq;
using SelneRia.Loyalty.Common.PosModels;

namespace SelneRia.Loyalty.Common.Factories
{
    public class CategoryFactory : LoyaltyFactoryBase<CategoryModel>
    {
        /// <summary>
        /// Opts into the base factory's lazy loading.
        /// </summary>
        public override bool LazyLoad => true;

        public CategoryModel GetCategoryByCode(string code)
        {
            return Models.FirstOrDefault(o => o.Code == code);
        }

        public DepartmentModel GetParent(int departmentId)
        {
            return ModelHelper.GetFactory<DepartmentModel>().GetSpecificItemByKey(departmentId);
        }

        #region FactoryBase

        protected override string GetTableName()
        {
            return "Category";
        }

        protected override CategoryModel OnGetItemByKey(object key)
        {
            return Models.FirstOrDefault(o => o.ID.Equals(key));
        }

        #endregion
    }
}
