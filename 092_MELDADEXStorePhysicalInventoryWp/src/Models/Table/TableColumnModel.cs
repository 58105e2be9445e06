namespace MELDADEX.Store.PhysicalInventoryWpfDemo.Models.Table
{
    using System;
    using MELDADEX.Store.PhysicalInventoryWpfDemo.DataAccess.Enums;
	using SelneRia.POS.Core.Shared.BaseClasses;

    /// <summary>
    /// The table column model class.
    /// </summary>
    public class TableColumnModel : BaseModel
    {
        /// <summary>
        /// The source column data type
        /// </summary>
        public Type SourceColumnType;

        /// <summary>
        /// Initializes a new instance of the <see cref="TableColumnModel"/> class.
        /// </summary>
        public TableColumnModel()
        { 
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TableColumnModel"/> class.
        /// </summary>
        /// <param name="name">
        /// The name.
        /// </param>
        /// <param name="caption">
        /// The caption.
        /// </param>
        /// <param name="type">
        /// The type.
        /// </param>
        public TableColumnModel(string name, string caption, TableColumnType type)
        {
            // Field defaults to the name so the column can be searchable. Table stays null, so
            // filters compare against the caller's table without a join.
            this.Name = name;
            this.Caption = caption;
            this.Type = type;
            this.Field = name;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TableColumnModel"/> class.
        /// </summary>
        /// <param name="name">
        /// The name.
        /// </param>
        /// <param name="caption">
        /// The caption.
        /// </param>
        /// <param name="type">
        /// The type.
        /// </param>
        /// <param name="table">
        /// The table.
        /// </param>
        /// <param name="field">
        /// The field.
        /// </param>
        public TableColumnModel(string name, string caption, TableColumnType type, string table, string field)
        {
            // When Table and Field are both non-empty, the filter builder adds a join and compares
            // Table.Name. A null Field makes the column unsearchable.
            this.Name = name;
            this.Caption = caption;
            this.Type = type;
            this.Table = table;
            this.Field = field;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TableColumnModel"/> class.
        /// </summary>
        /// <param name="name">
        /// The name.
        /// </param>
        /// <param name="caption">
        /// The caption.
        /// </param>
        /// <param name="type">
        /// The type.
        /// </param>
        /// <param name="subType">
        /// The sub type.
        /// </param>
        /// <param name="param">
        /// The param.
        /// </param>
        /// <param name="format">
        /// The format.
        /// </param>
        public TableColumnModel(string name, string caption, TableColumnType type, int subType, string param, string format)
        {
            // Param may hold several values separated by ';', which ParamArray splits.
            this.Name = name;
            this.Caption = caption;
            this.Type = type;
            this.Field = name;
            this.SubType = subType;
            this.Param = param;
            this.Format = format;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TableColumnModel"/> class.
        /// </summary>
        /// <param name="name">
        /// The name.
        /// </param>
        /// <param name="caption">
        /// The caption.
        /// </param>
        /// <param name="type">
        /// The type.
        /// </param>
        /// <param name="table">
        /// The table.
        /// </param>
        /// <param name="field">
        /// The field.
        /// </param>
        /// <param name="subType">
        /// The sub type.
        /// </param>
        /// <param name="param">
        /// The parameter.
        /// </param>
        /// <param name="format">
        /// The format.
        /// </param>
        public TableColumnModel(string name, string caption, TableColumnType type, string table, string field, int subType, string param, string format)
        {
            this.Name = name;
            this.Caption = caption;
            this.Type = type;
            this.Table = table;
            this.Field = field;
            this.SubType = subType;
            this.Param = param;
            this.Format = format;
        }

        /// <summary>
        /// Gets or sets Name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets Caption.
        /// </summary>
        public string Caption { get; set; }

        /// <summary>
        /// Gets or sets Type.
        /// </summary>
        public TableColumnType Type { get; set; }

        /// <summary>
        /// Gets or sets SubType.
        /// </summary>
        public int SubType { get; set; }

        /// <summary>
        /// Gets or sets Param.
        /// </summary>
        public string Param { get; set; }

        /// <summary>
        /// Gets or sets Table.
        /// </summary>
        public string Table { get; set; }

        /// <summary>
        /// Gets or sets Field.
        /// </summary>
        public string Field { get; set; }

        /// <summary>
        /// Gets or sets Format.
        /// </summary>
        public string Format { get; set; }

        /// <summary>
        /// Gets a value indicating whether searchable.
        /// </summary>
        public bool Searchable
        {
            get
            {
                // Only null counts as missing here. Empty strings still leave the column
                // searchable.
                return this.Field != null && this.Name != null && this.Caption != null;
            }
        }

        /// <summary>
        /// Gets the parameter array.
        /// </summary>
        public string[] ParamArray
        {
            get
            {
                // A null Param gives null rather than an empty array. "a;b" gives two entries, ""
                // gives one empty entry, and "a;" gives "a" plus an empty entry.
                if (this.Param == null)
                {
                    return null;
                }
                return this.Param.Split(';');
            }
        }
    }
}
