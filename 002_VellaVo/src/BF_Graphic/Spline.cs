/*
 * Builds a natural cubic spline through points sorted by ascending X and evaluates its Y at any X.
 * The constructor and ScaleSpline both run InitValues, which fills the segment widths _h and
 * solves a tridiagonal system through SolveTridiag for the second derivatives _a. GetValue finds
 * the segment around a key and blends its two end points with those derivatives. GetPositionOnLine
 * turns a 0..1 fraction into an X between the first and last point and then calls GetValue.
 */
using Microsoft.Xna.Framework;

namespace BF_Graphic
{
    /// <summary>
    ///     Represents a Spline.
    /// </summary>
    public class Spline
    {
        #region Fields

        /// <summary>
        /// X values must strictly increase: GetValue takes the next array entry as the segment's
        /// right end, and a repeated X makes an _h entry zero.
        /// </summary>
        private readonly Vector2[] _points;
        /// <summary>
        /// _h[i] is the width of the segment ending at point i, so _h[0] is never set or read.
        /// </summary>
        private readonly float[] _h;
        /// <summary>
        /// Second derivative at each point; _a[0] and the last entry are never written and stay 0,
        /// which gives the spline free (natural) ends.
        /// </summary>
        private float[] _a;

        #endregion

        #region Constructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="Spline"/> class.
        /// </summary>
        /// <param name="sPoints">The sPoints.</param>
        public Spline(Vector2[] sPoints)
        {
            // The caller's array is kept by reference, so ScaleSpline changes the caller's points
            // too.
            this._points = sPoints;
            this._a = new float[sPoints.Length];
            this._h = new float[sPoints.Length];
            this.InitValues();
        }

        #endregion

        #region Methods

        /// <summary>
        ///     Scales the spline.
        /// </summary>
        /// <param name="fScaleX">The f scale x.</param>
        /// <param name="fScaleY">The f scale y.</param>
        public void ScaleSpline(float fScaleX, float fScaleY)
        {
            for (int i = 0; i < this._points.Length; i++)
            {
                this._points[i].X = this._points[i].X * fScaleX;
                this._points[i].Y = this._points[i].Y * fScaleY;
            }
            this.InitValues();            
        }

        /// <summary>
        /// Get values on the spline line at normalized position (0=left to 1=right)
        /// </summary>
        /// <param name="t">Normalized position (0...1)</param>
        /// <returns>Point on spline line</returns>
        public Vector2 GetPositionOnLine(float t)
        {
            int n = this._points.Length - 1;
            // A t outside 0..1 moves x past the end points, and the branches below then hold y at
            // the end point's Y.
            float x = MathHelper.Lerp(this._points[0].X, this._points[n].X, t);

            float y;
            if (x <= this._points[0].X)
            {
                y = this._points[0].Y;
            }
            else if (x >= this._points[n].X)
            {
                y = this._points[n].Y;
            }
            else
            {
                y = this.GetValue(x);
            }
            return new Vector2(x, y);
        }

        /// <summary>
        ///     Gets the value.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>The <see cref="float"/>.</returns>
        public float GetValue(float key)
        {
            var i = 0;
            float max = float.MinValue;

            // Finds the largest X strictly below key; i becomes the index after it, the right end
            // of the segment that holds key.
            for (var j = 0; j < this._points.Length; j++)
            {
                if (this._points[j].X < key && this._points[j].X > max)
                {
                    max = this._points[j].X;
                    i = j + 1;
                }
            }
            // i stays 0 when no point lies left of key.
            if (i == 0)
            {
                return this._points[0].Y;
            }
            if (i >= this._points.Length)
            {
                return this._points[this._points.Length - 1].Y;
            }
            var diff = key - max;
            var syntx = (this._h[i] - diff);
            // Worked example: for points (0,0), (1,1), (2,0), InitValues gives _a[1] = -3, and key
            // 0.5 gives diff 0.5 and syntx 0.5, so the value is (0.375 + 1) * 0.5 = 0.6875.
            var value =
                ((-this._a[i - 1] / 6 * (syntx + this._h[i]) * diff + 
                this._points[i - 1].Y) * syntx + (-this._a[i] / 6 * (diff + this._h[i]) * syntx + this._points[i].Y) * diff) / this._h[i];
            return value;
        }

        #endregion

        #region Private Methods

        private void InitValues()
        {
            var numPoints = this._points.Length;

            for (var i = 1; i < numPoints; i++)
            {
                this._h[i] = this._points[i].X - this._points[i - 1].X;
            }

            // With two points or fewer every _a stays 0 and GetValue reduces to straight-line
            // interpolation.
            if (numPoints > 2)
            {
                var sub = new float[numPoints - 1];
                var diag = new float[numPoints - 1];
                var sup = new float[numPoints - 1];

                for (var i = 1; i <= numPoints - 2; i++)
                {
                    diag[i] = (this._h[i] + this._h[i + 1]) / 3;
                    sup[i] = this._h[i + 1] / 6;
                    sub[i] = this._h[i] / 6;
                    // Right-hand side is the change in slope at point i; for (0,0), (1,1), (2,0)
                    // it is -1 - 1 = -2.
                    this._a[i] = (this._points[i + 1].Y - this._points[i].Y) / this._h[i + 1] - (this._points[i].Y - this._points[i - 1].Y) / this._h[i];
                }

                // Solves for interior indices 1..numPoints-2 and overwrites the slope differences
                // in _a with second derivatives; three points give -2 / (2/3) = -3.
                SolveTridiag(sub, diag, sup, ref this._a, numPoints - 2);
            }
        }

        #endregion

        #region Solving methods

        /// <summary>
        /// Thomas algorithm over indices 1..n: forward elimination rewrites sub, diag and b, then
        /// back substitution leaves the solution in b; index 0 is unused.
        /// </summary>
        private static void SolveTridiag(float[] sub, float[] diag, float[] sup, ref float[] b, int n)
        {
            int i;

            for (i = 2; i <= n; i++)
            {
                sub[i] = sub[i] / diag[i - 1];
                diag[i] = diag[i] - sub[i] * sup[i - 1];
                b[i] = b[i] - sub[i] * b[i - 1];
            }

            b[n] = b[n] / diag[n];

            for (i = n - 1; i >= 1; i--)
            {
                b[i] = (b[i] - sup[i] * b[i + 1]) / diag[i];
            }
        }

        #endregion
    }
}
