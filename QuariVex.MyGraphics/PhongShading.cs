/*
 * Computes a lit color for one surface point. GetShadedColor reflects the light vector about the
 * given normal, adds diffuse, specular and ambient-style terms for each channel from the base
 * color and the light color, then clamps each channel to 0–255. The coefficients and vectors are
 * kept in the instance and apply to every later call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuariVex.MyMath;
using System.Drawing;

namespace QuariVex.MyGraphics
{
    public class PhongShading
    {
        #region フィールド／プロパティ

        private double s = 0.2;
        private double kd= 0.7;
        private double n = 20.0;
        private double ks= 0.7;
        private double ke= 1.0;


        private MyPointD3D L = new MyPointD3D(0.0, 0.0, -1.0);
        private MyPointD3D V = new MyPointD3D(0.0, 0.0, -1.0);
        private Color lightColor = Color.White;


        public double LightPower
        {
            get { return s; }
            set { s = value; }
        }

        public double CoefDiffuse
        {
            get { return kd; }
            set { kd = value; }
        }

        public double SpecularPower
        {
            get { return n; }
            set { n = value; }
        }

        public double CoefSpecular
        {
            get { return ks; }
            set { ks = value; }
        }

        public double CoefAmbient
        {
            get { return ke; }
            set { ke = value; }
        }

        public MyPointD3D LightVector
        {
            get { return L; }
            set { value.CopyTo(L); }
        }

        public MyPointD3D ViewVector
        {
            get { return V; }
            set { value.CopyTo(V); }
        }

        public Color LightColor
        {
            get { return lightColor; }
            set { lightColor = value; }
        }

        #endregion
        #region メソッド

        public PhongShading()
        {
        }

        public PhongShading(MyPointD3D _l, MyPointD3D _v)
        {
            _l.CopyTo(L);
            _v.CopyTo(V);
        }

        public Color GetShadedColor(Color c, MyPointD3D N)
        {
            // Reflects L about N. With N=(0,0,1) and the default L=(0,0,-1), L·N is -1, so R
            // becomes (0,0,1).
            MyPointD3D R = L - 2 * (L * N) * N;

            // The dot products are negated because L and V point toward the surface. Example with
            // the defaults, that N and c.R=100: 0.2·0.7·1·100 + 0.2·0.7·1^20·255 + 1.0·100 =
            // 149.7, which Convert.ToInt32 rounds to 150.
            int r = Convert.ToInt32( s*kd * Math.Max(-1.0 * (N * L), 0.0) * c.R + s*ks * Math.Pow(Math.Max(-1.0 * (R * V), 0.0), n) * lightColor.R + ke * c.R);
            int g = Convert.ToInt32( s*kd * Math.Max(-1.0 * (N * L), 0.0) * c.G + s*ks * Math.Pow(Math.Max(-1.0 * (R * V), 0.0), n) * lightColor.G + ke * c.G);
            int b = Convert.ToInt32( s*kd * Math.Max(-1.0 * (N * L), 0.0) * c.B + s*ks * Math.Pow(Math.Max(-1.0 * (R * V), 0.0), n) * lightColor.B + ke * c.B);


            // The ke·c term alone reaches 255 when ke=1, so the sum can exceed the 0–255 range
            // that Color.FromArgb accepts.
            r = Math.Max(0, r);
            r = Math.Min(255, r);
            g = Math.Max(0, g);
            g = Math.Min(255, g);
            b = Math.Max(0, b);
            b = Math.Min(255, b);

            return Color.FromArgb(r, g, b);
        }

        #endregion

    }
}
