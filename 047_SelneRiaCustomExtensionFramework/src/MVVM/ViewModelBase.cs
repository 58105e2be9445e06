/*
 * Base view model that binds itself to its view: the constructor sets the view's DataContext to
 * this instance, so the view passed in must not be null.
 */
namespace SelneRia.CustomExtension.Framework.MVVM
{
    public abstract class ViewModelBase : NotifyPropertyChangedBase, IViewModel
    {
        private IView view;

        public ViewModelBase(IView view)
        {
            this.view = view;
            this.view.DataContext = this;
        }

        public IView View
        {
            get
            {
                return view;
            }
            // Replacing View only raises the notification, and the new view's DataContext is not
            // set here.
            set
            {
                if(view != value)
                {
                    view = value;
                    OnPropertyChanged("View");
                }
            }
        }
    }
}
