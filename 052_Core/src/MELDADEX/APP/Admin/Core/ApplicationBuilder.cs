/*
 * Turns the application and navigation sections of an executable's .config file into runtime
 * objects. These are application metadata with its module list, a bare module list, or a menu list
 * with navigation order and tab settings. Each builder loads its section through
 * ConfigurationManagement and copies each element field by field.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using MELDADEX.APP.Common;

namespace MELDADEX.APP.Admin.Core
{
    public static class ApplicationBuilder
    {
        public static rrappApplication Build(string exeFileName)
        {
            var config = ConfigurationManagement.LoadApplicationSection(exeFileName);
            if (config == null) return null;

            var application = new rrappApplication(config.Type, config.Name, config.Editable);
            foreach (ModuleElement item in config.Modules)
            {
                application.Add(new rrappModule(item.Number, item.Name, item.Type, item.Enabled));
            }
            return application;
        }
        /// <summary>
        /// Copies modules the same way as Build, but creates the application with the parameterless
        /// constructor, so the section's type, name and editable flag are not carried over.
        /// </summary>
        public static rrappApplication BuildModules(string exeFileName)
	    {
            var config = ConfigurationManagement.LoadApplicationSection(exeFileName);
            if (config == null) return null;

            var application = new rrappApplication();
            foreach (ModuleElement item in config.Modules)
            {
                application.Add(new rrappModule(item.Number, item.Name, item.Type, item.Enabled));
            }
            return application;
	    }
        public static rrappNavigation BuildNavigation(string exeFileName)
        {
            var config = ConfigurationManagement.LoadNavigationSection(exeFileName);
            if (config == null) return null;
            var menulist = new List<rrappMenu>();
            foreach (MenuElement item in config.Menus)
            {
                menulist.Add(new rrappMenu(item.Number, item.Title, item.Order, item.Tab));
            }
            // A section that exists but lists no menus yields null, the same as a missing section.
            if (menulist.Count > 0)
                return new rrappNavigation(menulist, config.Order, config.Tab);
            return null;
        }
    }
}
