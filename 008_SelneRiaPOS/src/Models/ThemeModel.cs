/*
 * Provides a bindable list of two theme names, Dark then Light, matching ThemeHelper's two apply
 * methods.
 */
using System.Collections.ObjectModel;

namespace SelneRia.POS.Models
{
    public class ThemeModel
    {
        public string Name { get; set; }
    }

    public class Themes :ObservableCollection<ThemeModel>
    {
        public Themes()
        {
            this.Add(new ThemeModel { Name ="Dark"});

            this.Add(new ThemeModel { Name = "Light"});
        }
    }
}
