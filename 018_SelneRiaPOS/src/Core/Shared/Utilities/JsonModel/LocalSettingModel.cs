/*
 * Data-contract records for saved window placement. WindowStatus holds a window's position, size,
 * maximized flag and name. WindowStatusUtility writes one record per window under a key built from
 * the window's name and reads it back on load. LocalSettingModel groups such records in a list
 * that starts empty.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SelneRia.POS.Core.Shared.Utilities.JsonModel
{
    [DataContract]
    public class LocalSettingModel
    {
        [DataMember]
        public List<WindowStatus> WindowModels { get; set; }

        public LocalSettingModel() 
        {
            WindowModels = new List<WindowStatus>();
        }
    }

    [DataContract]
    public class WindowStatus
    {
        private double _windowTop;
        private double _windowLeft;
        private double _windowHeight;
        private double _windowWidth;
        private bool _isMaximized;

        [DataMember]
        public double WindowTop { get { return _windowTop; } set { _windowTop = value; } }
        [DataMember]
        public double WindowLeft { get { return _windowLeft; } set { _windowLeft = value; } }
        [DataMember]
        public double WindowHeight { get { return _windowHeight; } set { _windowHeight = value; } }
        [DataMember]
        public double WindowWidth { get { return _windowWidth; } set { _windowWidth = value; } }
        [DataMember]
        public bool IsMaximized { get { return _isMaximized; } set { _isMaximized = value; } }
        [DataMember]
        public string WindowName { get; set; }
    }
}
