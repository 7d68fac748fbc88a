/*
 * Describes a unit as a decimal prefix, a unit text and a power, and converts values between the
 * prefixed and unprefixed scales with the factor (10^prefix)^powerIndex. FullUnitString renders
 * the three parts as text. SetPrefixByString maps a prefix name back to UnitPrefix, so rendered
 * names can be parsed again.
 */
namespace QuariVex.MyMath
{
    /// <summary>
    /// Each integer value is used as a base-10 exponent by the conversions, so none (0) gives a
    /// factor of 1.
    /// </summary>
    public enum UnitPrefix : int
    {
        y = -24, z = -21, a = -18, f = -15, p = -12,
        n = -9, u = -6, m = -3, c = -2, d = -1,
        none = 0,
        da = 1, h = 2, k = 3, M = 6, G = 9, T = 12,
        P = 15, E = 18, Z = 21, Y = 24
    }

    public class Unit
    {
        private UnitPrefix prefix = 0;
        private string unitString = "";
        /// <summary>
        /// Held as a double, so fractional powers reach Math.Pow and the display, and comparisons
        /// against it are exact.
        /// </summary>
        private double powerIndex = 1;

        #region プロパティ

        public UnitPrefix Prefix { get => prefix; set => prefix = value; }
        public string UnitString { get => unitString; set => unitString = value; }
        public double PowerIndex { get => powerIndex; set => powerIndex = value; }

        #endregion

        #region コンストラクタ

        public Unit() { }

        public Unit(UnitPrefix _prefix, string _unitString, double _powerIndex)
        {
            this.prefix = _prefix;
            this.unitString = _unitString;
            this.powerIndex = _powerIndex;
        }

        #endregion

        /// <summary>
        /// Rebuilt on every read, so it follows later property changes.
        /// </summary>
        public string FullUnitString
        {
            get { return GetFullUnitString(); }
        }

        /// <summary>
        /// Relies on CopyTo, so any field added to Unit must also be copied there.
        /// </summary>
        public Unit Clone()
        {
            Unit unit = new Unit();
            CopyTo(unit);
            return unit;
        }

        public void CopyTo(Unit copy)
        {
            copy.prefix = prefix;
            copy.unitString = unitString;
            copy.powerIndex = powerIndex;
        }

        /// <summary>
        /// Compares the three fields exactly, so units with the same scale but a different prefix
        /// are unequal; unit must not be null.
        /// </summary>
        public bool IsEqual(Unit unit)
        {
            if (prefix != unit.prefix) return false;
            if (unitString != unit.unitString) return false;
            if (powerIndex != unit.powerIndex) return false;
            return true;
        }

        ///<summary>
        ///接頭辞無しの値を、自身の接頭辞付きの値に変換する。
        ///</summary>
        public double ConvertFromNone(double value)
        {
            // Divides by (10^prefix)^powerIndex; with prefix -3 and power 2 the factor is 1e-6, so
            // 1 becomes 1e6.
            return value / System.Math.Pow(System.Math.Pow(10, (int)(Prefix)), powerIndex);
        }

        ///<summary>
        ///自身の接頭辞付きの値を、接頭辞無しの値に変換する。
        ///</summary>
        public double ConvertToNone(double value)
        {
            // Multiplies by the same factor, undoing ConvertFromNone up to rounding; prefix 3 with
            // power 1 turns 5 into 5000.
            return value * System.Math.Pow(System.Math.Pow(10, (int)(Prefix)), powerIndex);
        }

        private string GetFullUnitString()
        {
            string s = "";
            if (Prefix != UnitPrefix.none)
            {
                // For defined members ToString yields the member name, which SetPrefixByString
                // accepts again.
                s += Prefix.ToString();
            }
            s += unitString;
            if (powerIndex != 1)
            {
                // Power 1 is omitted; prefix m, unit text m and power 2 render as mm^2.
                s += "^" + powerIndex.ToString();
            }
            return s;
        }

        /// <summary>
        /// Matching is case-sensitive, so m and M differ; any other string, including none and
        /// null, falls to none without an error.
        /// </summary>
        public void SetPrefixByString(string prefixString)
        {
            switch (prefixString)
            {
                case "y":
                    this.Prefix = UnitPrefix.y;
                    break;
                case "z":
                    this.Prefix = UnitPrefix.z;
                    break;
                case "a":
                    this.Prefix = UnitPrefix.a;
                    break;
                case "f":
                    this.Prefix = UnitPrefix.f;
                    break;
                case "p":
                    this.Prefix = UnitPrefix.p;
                    break;
                case "n":
                    this.Prefix = UnitPrefix.n;
                    break;
                case "u":
                    this.Prefix = UnitPrefix.u;
                    break;
                case "m":
                    this.Prefix = UnitPrefix.m;
                    break;
                case "c":
                    this.Prefix = UnitPrefix.c;
                    break;
                case "d":
                    this.Prefix = UnitPrefix.d;
                    break;
                case "da":
                    this.Prefix = UnitPrefix.da;
                    break;
                case "h":
                    this.Prefix = UnitPrefix.h;
                    break;
                case "k":
                    this.Prefix = UnitPrefix.k;
                    break;
                case "M":
                    this.Prefix = UnitPrefix.M;
                    break;
                case "G":
                    this.Prefix = UnitPrefix.G;
                    break;
                case "T":
                    this.Prefix = UnitPrefix.T;
                    break;
                case "P":
                    this.Prefix = UnitPrefix.P;
                    break;
                case "E":
                    this.Prefix = UnitPrefix.E;
                    break;
                case "Z":
                    this.Prefix = UnitPrefix.Z;
                    break;
                case "Y":
                    this.Prefix = UnitPrefix.Y;
                    break;
                default:
                    this.Prefix = UnitPrefix.none;
                    break;
            }
        }
    }
}
