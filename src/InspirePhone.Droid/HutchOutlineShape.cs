/*
 * Builds the outline background that the entry, editor, date, time and picker renderers assign to
 * their native controls.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Graphics.Drawables.Shapes;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace InspirePhone.Droid
{
    public static class HutchOutlineShape
    {
        /// <summary>
        /// Each call returns a new drawable, so no two controls share one drawable's state.
        /// </summary>
        public static ShapeDrawable GetOutline()
        {
            // Eight values give x/y radius pairs for the four corners, 10 px each.
            float[] outerR = new float[] { 10, 10, 10, 10, 10, 10, 10, 10 };
            var shape = new RoundRectShape(outerR, null, null);
            var shapeDrawable = new ShapeDrawable(shape);
            shapeDrawable.Paint.Color = Xamarin.Forms.Color.Gray.ToAndroid();
            // Stroke style draws only the border line.
            shapeDrawable.Paint.SetStyle(Paint.Style.Stroke);
            return shapeDrawable;
        }
    }
}
