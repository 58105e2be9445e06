using System;

namespace MELDADEX.Framework.MVVM.Attributes
{
    /// <summary>
    /// Names the view model of a view: a class, or an interface that the program registers.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ViewModelAttribute : Attribute
    {
        public ViewModelAttribute(Type viewModelType)
        {
            ViewModelType = viewModelType;
        }

        public Type ViewModelType { get; }
    }
}
