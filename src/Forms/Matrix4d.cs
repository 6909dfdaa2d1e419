/*
 * Builds 4x4 matrices: either the identity, or a translation whose tx, ty and tz sit in the last
 * column.
 */
namespace Calleno.OpenCNC.Forms
{
    public class Matrix4d : Matrix
    {
        public Matrix4d()
            : base(4)
        {

        }

        public Matrix4d(double tx, double ty, double tz)
            : base(4)
        {
            setIdentity();
            double[] trans = new double[3];
            trans[0] = tx;
            trans[1] = ty;
            trans[2] = tz;
            setTranslation(trans);
        }
    }
}
