/*
 * Options for discrete asperity contact analysis: its base and its contact kind.
 */
using QuariVex.MyMath;

public enum ContactDiscreteAsperitiesAnalysisBase
{
    Null = -1, Separation = 1, load = 2
}

public enum ContactDiscreteAsperitiesContactKind
{
    FullyElastic = 1
}
