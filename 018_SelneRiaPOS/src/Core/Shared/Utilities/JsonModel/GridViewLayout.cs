/*
 * Data-contract shapes for saving a grid's column layout. A layout holds one entry per column,
 * recording the column's name, display position, visibility, hidden flag and sort state, and a new
 * layout starts with an empty column list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SelneRia.POS.Core.Shared.Utilities.JsonModel
{
    [DataContract]
    public class GridViewLayoutModel
    {
        [DataMember]
        public List<GridColumnLayoutModel> GridColumLayouts { get; set; }

        public GridViewLayoutModel() 
        {
            GridColumLayouts = new List<GridColumnLayoutModel>();
        }
    }

    [DataContract]
    public class GridColumnLayoutModel
    {
        [DataMember]
        public int SortDirection { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public int DisplayIndex { get; set; }
        [DataMember]
        public bool IsVisible { get; set; }
        [DataMember]
        public bool IsSorted { get; set; }
        [DataMember]
        public bool IsHidden { get; set; }
    }
}
