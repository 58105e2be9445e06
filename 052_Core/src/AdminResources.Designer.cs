[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
internal class AdminResources
{
    private static global::System.Resources.ResourceManager resourceMan;

    private static global::System.Globalization.CultureInfo resourceCulture;

    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal AdminResources()
    {
    }

    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Resources.ResourceManager ResourceManager
    {
        get
        {
            if ((resourceMan == null))
            {
                global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MELDADEX.APP.Admin.Core.ResAdmin", typeof(AdminResources).Assembly);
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

    internal static System.Drawing.Bitmap EditRecordIcon48
    {
        get
        {
            object obj = ResourceManager.GetObject("Edit_record_6_48", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
    }

    internal static System.Drawing.Bitmap Exit10Icon24
    {
        get
        {
            object obj = ResourceManager.GetObject("exit_10_24", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
    }

    internal static System.Drawing.Bitmap Exit10Icon48
    {
        get
        {
            object obj = ResourceManager.GetObject("exit_10_48", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
    }

    internal static System.Drawing.Bitmap ExitApplicationIcon24
    {
        get
        {
            object obj = ResourceManager.GetObject("exit_application_8_24", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
    }

    internal static System.Drawing.Bitmap ExitApplicationIcon48
    {
        get
        {
            object obj = ResourceManager.GetObject("exit_application_8_48", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
    }

    internal static System.Drawing.Bitmap SaveIcon24
    {
        get
        {
            object obj = ResourceManager.GetObject("Save_8_24", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
    }

    internal static System.Drawing.Bitmap SaveIcon48
    {
        get
        {
            object obj = ResourceManager.GetObject("Save_8_48", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
    }
}
