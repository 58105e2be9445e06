/*
 * Holds one record that is either a dimension (ID, Title, Type, HQID) or one of its detail values
 * (ID, DimID, Code, Detail, Sequence, Description), and can fill itself from the database. Each
 * Load method gets a DataSet from MatrixDimensionFactory on a new connection and copies the first
 * row of the first table into the properties. It then returns the whole DataSet so callers can
 * still use the other rows. The validation methods report a failure only by throwing
 * ValidationException.
 */
using System;
using System.Data;
using MELDADEX.Central.Manager.WinUI.Helper;
using System.Data.SqlClient;
using MELDADEX.APP.Core;
using MELDADEX.APP.Resources;

namespace MELDADEX.Central.Manager.WinUI.Forms.ItemCreationSetting
{
    public class MatrixDimensionModel
    {
        #region Variable
        /// <summary>
        /// Holds a dimension ID or a detail row ID, depending on which Load filled the model.
        /// </summary>
        private int _ID;
        private string _Title;
        private int _Type;
        private int _HQID;
        private int _DetailID;
        private int _DimID;
        private string _Code;
        private string _Detail;
        private int _Sequence;
        private string _Description;
        private string _DisplayType;
        #endregion

        #region Properties
        public MatrixDimensionModel()
        {
        }
        public int ID
        {

            get
            {
                return _ID;
            }
            set
            {
                _ID = value;
            }
        }
        public int HQID
        {
            get
            {
                return _HQID;
            }
            set
            {
                _HQID = value;
            }
        }
        public string Title
        {
            get
            {
                return _Title;
            }
            set
            {
                _Title = value;
            }
        }
        public int Type
        {
            get
            {
                return _Type;
            }
            set
            {
                _Type = value;
            }
        }
        /// <summary>
        /// Write-only. AssignMDimension sets it from the query's DisType column.
        /// </summary>
        public string DisplayType
        {
            set
            {
                _DisplayType = value;
            }
        }
        public int DetailID
        {
            get { return _DetailID; }
            set { _DetailID = value; }
        }

        public int DimID
        {
            get { return _DimID; }
            set { _DimID = value; }
        }


        public string Code
        {
            get { return _Code; }
            set { _Code = value; }
        }

        public string Detail
        {
            get { return _Detail; }
            set { _Detail = value; }
        }

        public int Sequence
        {
            get { return _Sequence; }
            set { _Sequence = value; }
        }
        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }
        #endregion

        #region Public Fonction

        #region Load

        /// <summary>
        /// ID is a detail row ID. When nothing matches, the properties keep their earlier values
        /// and the empty result is still returned.
        /// </summary>
        public DataSet LoadDimDetailByID(int ID)
        {
            DataSet dsMatrixDimensionCat = new DataSet();
            using (SqlConnection conn = new SqlConnection(Global.ConnectionString))
            {
                try
                {
                    // The connection is passed unopened; the data adapter in the factory opens and
                    // closes it around the fill.
                    dsMatrixDimensionCat = MatrixDimensionFactory.Instance.SelectDimDetailByID(conn, ID);
                    if (dsMatrixDimensionCat.Tables[0].Rows.Count > 0)
                    {
                        DataRow dr = dsMatrixDimensionCat.Tables[0].Rows[0];
                        AssignDimDetailByID(dr);
                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
            return dsMatrixDimensionCat;
        }

        /// <summary>
        /// ID is a dimension ID. Only the first detail returned is copied into the properties; the
        /// rest stay in the returned DataSet.
        /// </summary>
        public DataSet LoadDimDetail(int ID)
        {
            DataSet dsMatrixDimensionCat = new DataSet();
            using (SqlConnection conn = new SqlConnection(Global.ConnectionString))
            {
                try
                {
                    dsMatrixDimensionCat = MatrixDimensionFactory.Instance.SelectDimDetail(conn, ID);
                    if (dsMatrixDimensionCat.Tables[0].Rows.Count > 0)
                    {
                        DataRow dr = dsMatrixDimensionCat.Tables[0].Rows[0];
                        AssignDimDetail(dr);
                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
            return dsMatrixDimensionCat;
        }

        /// <summary>
        /// ID 0 copies the first dimension returned with a nonzero ID, and the DataSet holds all of
        /// them.
        /// </summary>
        public DataSet LoadDimension(int ID)
        {
            DataSet dsMatrixDimensionCat = new DataSet();
            using (SqlConnection conn = new SqlConnection(Global.ConnectionString))
            {
                try
                {
                    dsMatrixDimensionCat = MatrixDimensionFactory.Instance.SelectDimension(conn, ID);
                    if (dsMatrixDimensionCat.Tables[0].Rows.Count > 0)
                    {
                        DataRow dr = dsMatrixDimensionCat.Tables[0].Rows[0];
                        AssignMDimension(dr);
                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
            return dsMatrixDimensionCat;
        }
        #endregion

        #region Assign

        private void AssignDimDetailByID(DataRow dr)
        {
            // Convert.ToInt32 throws on a DBNull column while Convert.ToString turns DBNull into
            // an empty string. A row with a null number therefore fails the load, but a null text
            // column does not.
            ID = Convert.ToInt32(dr["ID"]);
            DimID = Convert.ToInt32(dr["DimID"]);
            Code = Convert.ToString(dr["Code"]);
            Detail = Convert.ToString(dr["Detail"]);
            Sequence = Convert.ToInt32(dr["Sequence"]);
            Description = Convert.ToString(dr["Description"]);
            Title = Convert.ToString(dr["Title"]);
        }

        private void AssignDimDetail(DataRow dr)
        {
            ID = Convert.ToInt32(dr["ID"]);
            DimID = Convert.ToInt32(dr["DimID"]);
            Code = Convert.ToString(dr["Code"]);
            Detail = Convert.ToString(dr["Detail"]);
            Sequence = Convert.ToInt32(dr["Sequence"]);
            Description = Convert.ToString(dr["Description"]);
        }

        private void AssignMDimension(DataRow dr)
        {
            ID = Convert.ToInt32(dr["ID"]);
            Title = Convert.ToString(dr["Title"]);
            // Read through Convert.ToInt16 and widened to int, so a stored Type outside the Int16
            // range throws OverflowException.
            Type = Convert.ToInt16(dr["Type"]);
            DisplayType = Convert.ToString(dr["DisType"]);
        }
        #endregion

        #region Validation
        /// <summary>
        /// Checks only Detail. A null or empty value throws with the detail message; otherwise the
        /// method returns false, so callers rely on the exception, not the result.
        /// </summary>
        public bool DetailValidation()
        {
            bool IsValidate = false;

            if (string.IsNullOrEmpty(Detail))
            {
                throw new ValidationException(AppResource.MATRIXDIM_MSG_DETAIL);
            }
            return IsValidate;
        }

        /// <summary>
        /// Checks only Title. A null or empty value throws with the blank-title message; otherwise
        /// the method returns false.
        /// </summary>
        public bool Validation()
        {
            bool IsValidate = false;

            if (string.IsNullOrEmpty(Title))
            {
                throw new ValidationException(AppResource.MATRIXDIM_BLANKMSG_TITLE);
            }
            return IsValidate;
        }
        #endregion
        #endregion
    }
}
