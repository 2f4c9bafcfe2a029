// Stand-in for the third-party controls library (namespace Infragistics.Win): a small working
// replacement written from the calls in src/ alone, drawn with Windows Forms' own means.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
    /// <summary>
    /// A rectangle of a control's surface that draws itself and the elements inside it.
    /// </summary>
    public class UIElement
    {
        internal Color BackColor = SystemColors.Control;
        internal string Caption;

        public UIElement(UIElement parent)
        {
            Parent = parent;
        }

        public UIElement Parent { get; }

        public Rectangle Rect { get; set; }

        public UIElementsCollection ChildElements { get; } = new UIElementsCollection();

        public event UIElementEventHandler ElementClick;

        /// <summary>
        /// Creates this element's children, then theirs, asking the filter before and after each.
        /// </summary>
        internal void Create(IUIElementCreationFilter filter, Action<UIElement> createDefaultChildren)
        {
            if (filter == null || !filter.BeforeCreateChildElements(this))
            {
                createDefaultChildren(this);
            }
            if (filter != null)
            {
                filter.AfterCreateChildElements(this);
            }
            foreach (UIElement child in ChildElements.ToArray())
            {
                child.Create(filter, createDefaultChildren);
            }
        }

        internal void Draw(Graphics g, IUIElementDrawFilter filter)
        {
            var drawParams = new UIElementDrawParams(this, new AppearanceData { BackColor = BackColor });
            bool drawn = filter != null
                && (filter.GetPhasesToFilter(ref drawParams) & DrawPhase.BeforeDrawBackground) != 0
                && filter.DrawElement(DrawPhase.BeforeDrawBackground, ref drawParams);
            if (!drawn)
            {
                using (var brush = new SolidBrush(drawParams.AppearanceData.BackColor))
                {
                    g.FillRectangle(brush, Rect);
                }
            }
            DrawForeground(g);
            foreach (UIElement child in ChildElements)
            {
                child.Draw(g, filter);
            }
        }

        internal virtual void DrawForeground(Graphics g)
        {
            g.DrawRectangle(SystemPens.ControlDark, Rect.X, Rect.Y, Rect.Width - 1, Rect.Height - 1);
            if (Caption != null)
            {
                g.DrawString(Caption, SystemFonts.DefaultFont, SystemBrushes.ControlText, Rect.X + 2, Rect.Y + 3);
            }
        }

        /// <summary>
        /// The innermost element at the point, the last drawn first.
        /// </summary>
        internal UIElement ElementAt(Point point)
        {
            for (int i = ChildElements.Count - 1; i >= 0; i--)
            {
                UIElement hit = ((UIElement)ChildElements[i]).ElementAt(point);
                if (hit != null)
                {
                    return hit;
                }
            }
            return Rect.Contains(point) ? this : null;
        }

        internal void OnElementClick()
        {
            if (ElementClick != null)
            {
                ElementClick(this, new UIElementEventArgs(this));
            }
        }
    }

    public class UIElementsCollection : ArrayList, IEnumerable<UIElement>
    {
        IEnumerator<UIElement> IEnumerable<UIElement>.GetEnumerator()
        {
            foreach (UIElement element in this)
            {
                yield return element;
            }
        }
    }

    public class CheckBoxUIElement : UIElement
    {
        public CheckBoxUIElement(UIElement parent) : base(parent)
        {
            BackColor = SystemColors.Window;
        }

        public string Text { get; set; }

        public CheckState CheckState { get; set; }

        internal override void DrawForeground(Graphics g)
        {
            var box = new Rectangle(Rect.X, Rect.Y + (Rect.Height - 13) / 2, 13, 13);
            ControlPaint.DrawCheckBox(g, box, ButtonState.Flat | (CheckState == CheckState.Checked ? ButtonState.Checked : 0));
            g.DrawString(Text, SystemFonts.DefaultFont, SystemBrushes.ControlText, Rect.X + 15, Rect.Y + 1);
        }
    }

    public delegate void UIElementEventHandler(object sender, UIElementEventArgs e);

    public class UIElementEventArgs : EventArgs
    {
        public UIElementEventArgs(UIElement element)
        {
            Element = element;
        }

        public UIElement Element { get; }
    }

    public interface IUIElementCreationFilter
    {
        /// <summary>Returns true when it created the children itself.</summary>
        bool BeforeCreateChildElements(UIElement parent);

        void AfterCreateChildElements(UIElement parent);
    }

    public interface IUIElementDrawFilter
    {
        DrawPhase GetPhasesToFilter(ref UIElementDrawParams drawParams);

        /// <summary>Returns true when it drew that phase itself.</summary>
        bool DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams);
    }

    [Flags]
    public enum DrawPhase
    {
        None = 0,
        /// <summary>
        /// Only this one phase exists in this stub, and Draw asks the filter about it alone; the
        /// library's DrawPhase also has flags for other phases, such as borders and foreground,
        /// which a draw filter can take over.
        /// </summary>
        BeforeDrawBackground = 1,
    }

    public struct UIElementDrawParams
    {
        internal UIElementDrawParams(UIElement element, AppearanceData appearanceData)
        {
            Element = element;
            AppearanceData = appearanceData;
        }

        public UIElement Element { get; }

        public AppearanceData AppearanceData { get; }
    }

    public class AppearanceData
    {
        public Color BackColor { get; set; }
    }
}
