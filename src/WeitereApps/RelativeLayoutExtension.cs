using Xamarin.Forms;

namespace VKalkulator.WeitereApps
{
    /// <summary>
    /// Helpers for placing views one below another in a RelativeLayout.
    /// </summary>
    public static class RelativeLayoutExtension
    {
        /// <summary>
        /// gibt Constraint für Y zurück, welches die Position nach View festlegt
        /// </summary>
        /// <param name="layout">layout</param>
        /// <param name="parent">view which the constriant takes</param>
        /// <param name="spacing">spacing between both</param>
        /// <returns></returns>
        public static Constraint GetYConstraintAfterView(this RelativeLayout layout, View parent, double spacing = 0)
        {
            if (parent == null)
            {
                // With no view above, the view is placed at the top, and the spacing is not
                // applied.
                return Constraint.Constant(0);
            }

            // Y is placed under the sibling's bottom edge: for Y 20, height 30 and spacing 5 the
            // result is 55.
            return Constraint.RelativeToView(
                parent,
                (p, sibling) => sibling.Y + sibling.Height + spacing);
        }
    }
}
