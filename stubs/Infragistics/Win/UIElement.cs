// Stand-in for the Infragistics WinForms controls: UI elements, the hit-test results of a control.
// Here an element is made on demand from the System.Windows.Forms control under the point, and
// carries the row, cell, node or item found there as its context. Creation and draw filters are
// kept but never called: the System.Windows.Forms controls draw themselves.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Infragistics.Win
{
    public class UIElement
    {
        private readonly Func<Point, UIElement> hitTest;
        private readonly object[] contexts;

        public UIElement(UIElement parent, Rectangle rect, params object[] contexts)
        {
            Parent = parent;
            Rect = rect;
            this.contexts = contexts ?? new object[0];
        }

        internal UIElement(Func<Point, UIElement> hitTest)
        {
            this.hitTest = hitTest;
            contexts = new object[0];
        }

        public UIElement Parent { get; }
        public Rectangle Rect { get; set; }
        public List<UIElement> ChildElements { get; } = new List<UIElement>();

        /// <summary>The element last under the mouse; set by the control that owns this element.</summary>
        public UIElement LastElementEntered { get; internal set; }

        public UIElement ElementFromPoint(Point point)
        {
            return hitTest == null ? this : hitTest(point);
        }

        /// <summary>The first context of the given type on this element or its parents.</summary>
        public object GetContext(Type type)
        {
            for (UIElement e = this; e != null; e = e.Parent)
            {
                foreach (object c in e.contexts)
                {
                    if (c != null && type.IsInstanceOfType(c))
                    {
                        return c;
                    }
                }
            }
            return null;
        }
    }

    public class OptionSetEmbeddableUIElement : UIElement
    {
        public OptionSetEmbeddableUIElement(UIElement parent, Rectangle rect) : base(parent, rect) { }
    }

    public class CheckBoxUIElement : UIElement
    {
        public CheckBoxUIElement(UIElement parent, Rectangle rect) : base(parent, rect) { }
    }

    public struct UIElementDrawParams
    {
        public UIElement Element { get; set; }
        public AppearanceData AppearanceData { get; set; }
        public static GlyphInfoBase CheckBoxGlyphInfo { get; set; }
        public static GlyphInfoBase Office2007CheckBoxGlyphInfo { get; } = new GlyphInfoBase();
    }

    public class GlyphInfoBase
    {
    }

    public interface IUIElementCreationFilter
    {
        void AfterCreateChildElements(UIElement parent);
        bool BeforeCreateChildElements(UIElement parent);
    }

    public interface IUIElementDrawFilter
    {
        bool DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams);
        DrawPhase GetPhasesToFilter(ref UIElementDrawParams drawParams);
    }
}
