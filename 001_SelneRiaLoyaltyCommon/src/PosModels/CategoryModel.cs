/*
 * A category record that belongs to a department, with ID, DepartmentID, Name and Code properties
 * that raise change notifications only when the new value differs. The clone methods copy all four
 * fields, either into a new instance or onto this one from another CategoryModel. The parent
 * department is found by passing DepartmentID to the factory the model is attached to.
 */
using System;
using System.ComponentModel.DataAnnotations;
using SelneRia.CustomExtension.Framework.Data;
using SelneRia.CustomExtension.Framework.MVVM;
using SelneRia.Loyalty.Common.Factories;

namespace SelneRia.Loyalty.Common.PosModels
{
  public class CategoryModel : LeafModelBase<DepartmentModel>
  {

    #region Property Definitions
    /// <summary>
    /// These strings match the literals passed to OnPropertyChanged in the setters, so renaming a
    /// property means changing both places.
    /// </summary>
    public const string IDProperty = "ID";
    public const string DepartmentIDProperty = "DepartmentID";
    public const string NameProperty = "Name";
    public const string CodeProperty = "Code";
    #endregion

    #region Backing Fields
    private int iD;
    private int departmentID;
    /// <summary>
    /// Name and Code start as empty strings rather than null; string != compares by value, so
    /// assigning null later still counts as a change and raises the notification.
    /// </summary>
    private string name = String.Empty;
    private string code = String.Empty;
    #endregion

    #region Public Properties
    [Key]
    public int ID
    {
      get { return this.iD; }
      set
      {
        if (this.iD != value)
        {
          this.iD = value;
          OnPropertyChanged("ID");
        }
      }
    }
    public int DepartmentID
    {
      get { return this.departmentID; }
      set
      {
        if (this.departmentID != value)
        {
          this.departmentID = value;
          OnPropertyChanged("DepartmentID");
        }
      }
    }
    public String Name
    {
      get { return this.name; }
      set
      {
        if (this.name != value)
        {
          this.name = value;
          OnPropertyChanged("Name");
        }
      }
    }

    public String Code
    {
      get { return this.code; }
      set
      {
        if (this.code != value)
        {
          this.code = value;
          OnPropertyChanged("Code");
        }
      }
    }
    #endregion

    #region Protected Properties
    /// <summary>
    /// Yields null when the attached Factory is any other type, and OnGetParent would then
    /// dereference that null.
    /// </summary>
    protected CategoryFactory CategoryFactory => this.Factory as CategoryFactory;
    #endregion

    #region Operation Methods
    protected override IModel OnClone()
    {
      return new CategoryModel()
      {
        ID = this.ID,
        DepartmentID = this.DepartmentID,
        Name = this.Name,
        Code = this.Code
      };
    }
    protected override void OnCloneFrom(IModel source)
    {
      CategoryModel categoryModel = source as CategoryModel;
      // A source of any other model type is rejected with an exception naming its runtime type,
      // before any field is copied.
      if (null == categoryModel)
      {
        throw new Exception(string.Format("Cannot clone from \"{0}\"", source.GetType().Name));
      }

      this.ID = categoryModel.ID;
      this.DepartmentID = categoryModel.DepartmentID;
      this.Name = categoryModel.Name;
      this.Code = categoryModel.Code;
    }

    protected override DepartmentModel OnGetParent()
    {
      return this.CategoryFactory.GetParent(this.DepartmentID);
    }

    #endregion
  }
}
