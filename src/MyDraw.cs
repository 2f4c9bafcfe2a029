/*
 * Gives checkbox elements a transparent background. GetPhasesToFilter asks for only the
 * before-background phase on checkboxes. DrawElement then changes the back color there and lets
 * default drawing go on.
 */
using Infragistics.Win;
using System.Drawing;

namespace UltraTimeLineWithCheckBoxes
{
    public class MyDraw : IUIElementDrawFilter
    {
        #region IUIElementDrawFilter Members

        public bool DrawElement(DrawPhase drawPhase, ref Infragistics.Win.UIElementDrawParams drawParams)
        {
            // this removes the background of the checkboxes
            if ( drawParams.Element is Infragistics.Win.CheckBoxUIElement )
            {
                drawParams.AppearanceData.BackColor = Color.Transparent;
            }
            

            // Returning false keeps the default drawing, which now uses the transparent color.
            return false;
        }

        public DrawPhase GetPhasesToFilter(ref Infragistics.Win.UIElementDrawParams drawParams)
        {
            if (drawParams.Element is CheckBoxUIElement)
            {
                return Infragistics.Win.DrawPhase.BeforeDrawBackground;
            }

            return DrawPhase.None;
        }

        #endregion
    }
}
