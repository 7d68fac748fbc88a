/*
 * Projection modes numbered from 1, so the default value 0 is unnamed.
 */
namespace QuariVex.MyGraphics
{
    public enum ProjectionType
    {

        Perspective = 1,

        Paraline = 2,
    }
}
