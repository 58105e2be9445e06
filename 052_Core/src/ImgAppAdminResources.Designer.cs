[System.Diagnostics.DebuggerNonUserCodeAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
internal class ImgAppAdminResources
{
    
    private static global::System.Resources.ResourceManager resourceMan;
    
    private static global::System.Globalization.CultureInfo resourceCulture;

    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal ImgAppAdminResources()
    {
    }

    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Resources.ResourceManager ResourceManager
    {
        get
        {
            if ((resourceMan == null))
            {
                global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MELDADEX.APP.Admin.Core.ImgAppAdmin", typeof(ImgAppAdminResources).Assembly);
                resourceMan = temp;
            }
            return resourceMan;
        }
    }

    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Globalization.CultureInfo Culture
    {
        get
        {
            return resourceCulture;
        }
        set
        {
            resourceCulture = value;
        }
    }

    internal static System.Drawing.Bitmap Connect4Icon48 {
        get {
            object obj = ResourceManager.GetObject("Connect 4-48", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
    }

    internal static System.Drawing.Bitmap Deactive3Icon24 {
        get {
            object obj = ResourceManager.GetObject("DEACTIVE3_24", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
    }

    internal static System.Drawing.Bitmap Deactive3Icon48 {
        get {
            object obj = ResourceManager.GetObject("DEACTIVE3_48", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
    }

    internal static System.Drawing.Bitmap DeleteIcon {
        get {
            object obj = ResourceManager.GetObject("Delete", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
    }

    internal static System.Drawing.Bitmap Exit10Icon241 {
        get {
            object obj = ResourceManager.GetObject("exit_10_241", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
    }

    internal static System.Drawing.Bitmap Exit10Icon481 {
        get {
            object obj = ResourceManager.GetObject("exit_10_481", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
    }

    internal static System.Drawing.Bitmap ExitApplicationIcon24 {
        get {
            object obj = ResourceManager.GetObject("exit application 8-24", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
    }

    internal static System.Drawing.Bitmap ExitApplicationIcon48 {
        get {
            object obj = ResourceManager.GetObject("exit application 8-48", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
    }

    internal static System.Drawing.Bitmap HideLicenseIcon24 {
        get {
            object obj = ResourceManager.GetObject("Hide_license_2_24", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
    }

    internal static System.Drawing.Bitmap HideLicenseIcon48 {
        get {
            object obj = ResourceManager.GetObject("Hide_license_2_48", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
    }

    internal static System.Drawing.Bitmap LookupIcon {
        get {
            object obj = ResourceManager.GetObject("Lookup", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
    }

    internal static System.Drawing.Bitmap RegisterLicenseAltIcon24 {
        get {
            object obj = ResourceManager.GetObject("register_license_2__24a", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
    }

    internal static System.Drawing.Bitmap RegisterLicenseAltIcon48 {
        get {
            object obj = ResourceManager.GetObject("register_license_2_48a", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
    }

    internal static System.Drawing.Bitmap SelneRiaLargeImage {
        get {
            object obj = ResourceManager.GetObject("SelneRia_Large", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
    }

    internal static System.Drawing.Bitmap SaveIcon24 {
        get {
            object obj = ResourceManager.GetObject("Save 8-24", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
    }

    internal static System.Drawing.Bitmap SaveIcon48 {
        get {
            object obj = ResourceManager.GetObject("Save 8-48", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
    }

    internal static System.Drawing.Bitmap ShowLicenseIcon24 {
        get {
            object obj = ResourceManager.GetObject("SHOW_license2_24", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
    }

    internal static System.Drawing.Bitmap ShowLicenseIcon48 {
        get {
            object obj = ResourceManager.GetObject("SHOW_license2_48", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
    }

    internal static System.Drawing.Bitmap TerminalIcon24 {
        get {
            object obj = ResourceManager.GetObject("Terminal_3_24", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
    }

    internal static System.Drawing.Bitmap TerminalIcon48 {
        get {
            object obj = ResourceManager.GetObject("Terminal_3_48", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
    }

    internal static System.Drawing.Bitmap UltraPictureBoxImage {
        get {
            object obj = ResourceManager.GetObject("UltraPictureBox1.Image", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
    }
}
