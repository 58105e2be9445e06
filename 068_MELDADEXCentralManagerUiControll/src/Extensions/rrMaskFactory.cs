/*
 * Builds the lists of mask tokens that boMaskEditor offers and matches against. Code masks depend
 * on the record type and the matrix setting, and text masks depend on the same two values. Each
 * call creates new token objects in a fixed order, and boMaskEditor.Tokens shows them in that
 * order. The masks "N", "M" and "K" matter beyond this class: for code masks, boMaskEditor allows
 * only one N and limits the M and K entries. Its preview also repeats the last M or K entry to
 * fill missing dimensions.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MELDADEX.Central.Manager.UiControllers.Extensions
{
    /// <summary>
    /// Creates mask tokens
    /// </summary>
    public static class rrMaskFactory
    {
        public static string A1;

        /// <summary>
        /// The switch has no default branch, so a type outside 0 to 3 returns an empty array, not
        /// null. boMaskEditor then parses every "%" entry as prefix text.
        /// </summary>
        public static rrMaskTokenBase[] GetCodeMasks(byte type, byte matrix)
        {
            List<rrMaskTokenBase> _tokens = new List<rrMaskTokenBase>();
            switch (type)
            {
                case 0: //Inventory
                    // A width of 5 makes the number preview "1" show as "00001" when the entry
                    // sets no length of its own.
                    _tokens.Add(new rrMaskTokenNumber("N", "Sequential Number", 5));
                    // With matrix 0, inventory gets only N followed by the extended standard
                    // masks.
                    if (matrix > 0)
                    {
                        _tokens.Add(new rrMaskTokenText("P", "Parent Item Code", "PARENT"));
                        // Matrix 1 uses a single "M" and a "K". For type 0 with matrix 1,
                        // boMaskEditor allows at most three M/K entries in total, and up to three
                        // in the preview when the dimension count permits.
                        if (matrix == 1)
                        {
                            _tokens.Add(new rrMaskTokenNumber("K", "Matrix Dimension Number", 2));
                            _tokens.Add(new rrMaskTokenText("M", "Matrix Dimension Code", "MDC"));
                        }
                        else
                        {
                            // Any other non-zero matrix gets numbered masks "M1" to "M3". These do
                            // not equal "M", so boMaskEditor's M/K limits never count them.
                            _tokens.Add(new rrMaskTokenText("M1", "Matrix Dimension Code 1", "MDC1"));
                            _tokens.Add(new rrMaskTokenText("M2", "Matrix Dimension Code 2", "MDC2"));
                            _tokens.Add(new rrMaskTokenText("M3", "Matrix Dimension Code 3", "MDC3"));
                            // Only matrix 3 adds the attribute masks and a "K". boMaskEditor
                            // allows just one M/K entry for type 0 with matrix 3.
                            if (matrix == 3)
                            {
                                _tokens.Add(new rrMaskTokenText("A0", "Matrix Attribute Dimension", "MAD"));
                                _tokens.Add(new rrMaskTokenText("A1", "Matrix Attribute Code 1", "MAC1"));
                                _tokens.Add(new rrMaskTokenText("A2", "Matrix Attribute Code 2", "MAC2"));
                                _tokens.Add(new rrMaskTokenText("A3", "Matrix Attribute Code 3", "MAC3"));
                                _tokens.Add(new rrMaskTokenNumber("K", "Matrix Dimension Number", 2));
                            }
                        }
                    }
                    // Passing true adds bin location and store ID after the supplier code.
                    AddStdCodeMasks(_tokens, true);
                    break;
                case 1: //Price Tag
                    // Price tags get the standard masks without bin location and store ID.
                    AddStdCodeMasks(_tokens, false);
                    break;
                case 2: //Supplier
                    // A supplier with a matrix gets only the extended standard masks. Without a
                    // matrix it gets N and P instead, and no standard masks at all.
                    if (matrix > 0)
                        AddStdCodeMasks(_tokens, true);
                    else
                    {
                        // Width 1 means the number is never zero-padded unless the entry sets a
                        // length; an empty preview shows as "1".
                        _tokens.Add(new rrMaskTokenNumber("N", "Sequential Number", 1));
                        _tokens.Add(new rrMaskTokenText("P", "Parent Item Code", "PARENT"));
                    }
                    break;
                case 3: //Matrix
                    // The matrix type offers only the parent code and the matrix dimension.
                    _tokens.Add(new rrMaskTokenText("P", "Parent Item Code", "PARENT"));
                    _tokens.Add(new rrMaskTokenText("T", "Matrix Dimension", "MATRIX"));
                    break;
            }
            return _tokens.ToArray();
        }
        /// <summary>
        /// Appends department, category and supplier codes, then optionally bin and store, then
        /// user fields 1 to 5, in that order.
        /// </summary>
        private static void AddStdCodeMasks(List<rrMaskTokenBase> list, bool ext)
        {
            list.Add(new rrMaskTokenText("D", "Department Code", "DC"));
            list.Add(new rrMaskTokenText("C", "Category Code", "CC"));
            list.Add(new rrMaskTokenText("V", "Supplier Code", "SC"));
            if (ext)
            {
                list.Add(new rrMaskTokenText("B", "Bin Location", "BL"));
                list.Add(new rrMaskTokenText("S", "Store ID", "SID"));
            }
            list.Add(new rrMaskTokenText("U1", "User Field 1", "UF1"));
            list.Add(new rrMaskTokenText("U2", "User Field 2", "UF2"));
            list.Add(new rrMaskTokenText("U3", "User Field 3", "UF3"));
            list.Add(new rrMaskTokenText("U4", "User Field 4", "UF4"));
            list.Add(new rrMaskTokenText("U5", "User Field 5", "UF5"));
        }
        /// <summary>
        /// Text masks include lowercase tokens such as "d", kept distinct from "D" because
        /// boMaskEditor's StartsWith match is case-sensitive. Type 0 with matrix 0 yields just the
        /// five user fields.
        /// </summary>
        public static rrMaskTokenBase[] GetTextMasks(byte type, byte matrix)
        {
            List<rrMaskTokenBase> _tokens = new List<rrMaskTokenBase>();
            if (type > 0)
            {
                _tokens.Add(new rrMaskTokenText("D", "Department Code", "DC"));
                _tokens.Add(new rrMaskTokenText("d", "Department Name", "DN"));
                _tokens.Add(new rrMaskTokenText("C", "Category Code", "CC"));
                _tokens.Add(new rrMaskTokenText("c", "Category Name", "CN"));
                _tokens.Add(new rrMaskTokenText("V", "Supplier Code", "SC"));
                _tokens.Add(new rrMaskTokenText("v", "Supplier Name", "SN"));
                _tokens.Add(new rrMaskTokenText("B", "Bin Location", "BL"));
                _tokens.Add(new rrMaskTokenText("S", "Store ID", "SID"));
                _tokens.Add(new rrMaskTokenText("W", "Weight", "WEIGHT"));
                // Sub descriptions are offered for type 1 with any matrix setting, and for other
                // non-zero types only when there is no matrix.
                if (type == 1 || matrix == 0)
                {
                    _tokens.Add(new rrMaskTokenText("1", "Sub Description 1", "SD1"));
                    _tokens.Add(new rrMaskTokenText("2", "Sub Description 2", "SD2"));
                    _tokens.Add(new rrMaskTokenText("3", "Sub Description 3", "SD3"));
                }
                // Parent description and child quantity appear only for types above 1 with no
                // matrix.
                if (type > 1 && matrix == 0)
                {
                    _tokens.Add(new rrMaskTokenText("P", "Parent Item Description", "PARENT"));
                    _tokens.Add(new rrMaskTokenText("Q", "Child Quantity", "CHILD"));
                }
            }
            _tokens.Add(new rrMaskTokenText("U1", "User Field 1", "UF1"));
            _tokens.Add(new rrMaskTokenText("U2", "User Field 2", "UF2"));
            _tokens.Add(new rrMaskTokenText("U3", "User Field 3", "UF3"));
            _tokens.Add(new rrMaskTokenText("U4", "User Field 4", "UF4"));
            _tokens.Add(new rrMaskTokenText("U5", "User Field 5", "UF5"));
            // Every non-zero matrix adds nine dimension tokens. Only matrix 3 also adds the three
            // attribute details.
            if (matrix > 0)
            {
                _tokens.Add(new rrMaskTokenText("T1", "Matrix Dimension Detail 1", "MDD1"));
                _tokens.Add(new rrMaskTokenText("T2", "Matrix Dimension Detail 2", "MDD2"));
                _tokens.Add(new rrMaskTokenText("T3", "Matrix Dimension Detail 3", "MDD3"));
                _tokens.Add(new rrMaskTokenText("t1", "Matrix Dimension Code 1", "MDC1"));
                _tokens.Add(new rrMaskTokenText("t2", "Matrix Dimension Code 2", "MDC2"));
                _tokens.Add(new rrMaskTokenText("t3", "Matrix Dimension Code 3", "MDC3"));
                _tokens.Add(new rrMaskTokenText("X1", "Matrix Dimension Description 1", "MDX1"));
                _tokens.Add(new rrMaskTokenText("X2", "Matrix Dimension Description 2", "MDX2"));
                _tokens.Add(new rrMaskTokenText("X3", "Matrix Dimension Description 3", "MDX3"));
                if (matrix == 3)
                {
                    _tokens.Add(new rrMaskTokenText("A1", "Matrix Attribute Detail 1", "MAD1"));
                    _tokens.Add(new rrMaskTokenText("A2", "Matrix Attribute Detail 2", "MAD2"));
                    _tokens.Add(new rrMaskTokenText("A3", "Matrix Attribute Detail 3", "MAD3"));
                }
            }
            return _tokens.ToArray();
        }
    }

}
