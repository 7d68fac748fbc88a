/*
 * A mutable value type bundling five independent boolean flags, which are set all at once by the
 * constructor or one by one through the properties. It holds no logic, so what each flag means
 * depends on the code that reads it.
 */
namespace QuariVex.MyMath
{
    public struct AsperityPitEvaluatorExPruningCondition
    {
        private bool edge;
        public bool Edge
        {
            get { return edge; }
            set { edge = value; }
        }

        private bool notElliptic;
        public bool NotElliptic
        {
            get { return notElliptic; }
            set { notElliptic = value; }
        }

        private bool negativeRadius;
        public bool NegativeRadius
        {
            get { return negativeRadius; }
            set { negativeRadius = value; }
        }

        private bool positiveRadius;
        public bool PositiveRadius
        {
            get { return positiveRadius; }
            set { positiveRadius = value; }
        }

        private bool centerOutOfRegion;
        public bool CenterOutOfRegion
        {
            get { return centerOutOfRegion; }
            set { centerOutOfRegion = value; }
        }

        /// <summary>
        /// Arguments map one to one onto the fields in declaration order, so swapping two bools at
        /// a call site compiles silently; a default instance has every flag false.
        /// </summary>
        public AsperityPitEvaluatorExPruningCondition
            (bool _edge,
            bool _notElliptic,
            bool _negativeRadius,
            bool _positiveRadius,
            bool _centerOutOfRegion)
        {
            edge = _edge;
            notElliptic = _notElliptic;
            negativeRadius = _negativeRadius;
            positiveRadius = _positiveRadius;
            centerOutOfRegion = _centerOutOfRegion;
        }
    }
}
