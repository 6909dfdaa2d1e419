/*
 * Holds a square matrix of doubles that starts as the identity and is changed in place. Products
 * overwrite the receiving instance, and setTranslation fills the last column, so a translation is
 * built by starting from identity and then setting the offsets.
 */
namespace Calleno.OpenCNC.Forms
{
    public class Matrix
    {
        public double[,] m_A;

        public Matrix(int dimension)
        {
            m_A = new double[dimension, dimension];
            setIdentity();
        }

        public void setZero()
        {
            for (int i = 0; i < m_A.GetLength(0); i++)
            {
                for (int j = 0; j < m_A.GetLength(1); j++)
                {
                    m_A[i, j] = 0;
                }
            }
        }

        public void setIdentity()
        {
            this.setZero();
            for (int i = 0; i < m_A.GetLength(0); i++)
            {
                m_A[i, i] = 1;
            }
        }

        /// <summary>
        /// Stores m1 times m2 here. The product is built in tmp and copied afterwards, so this may
        /// also be m1 or m2. The size comes from this matrix, so both operands must be at least
        /// that large.
        /// </summary>
        public void mul(Matrix m1, Matrix m2)
        {
            int size = m_A.GetLength(0);
            double[,] tmp = new double[size, size];
            for (int i = 0; i < size; i++)
            {
                for (int j = 0; j < size; j++)
                {
                    tmp[i, j] = 0;
                    for (int k = 0; k < size; k++)
                    {
                        tmp[i, j] += m1.m_A[i, k] * m2.m_A[k, j];
                    }
                }
            }

            for (int i = 0; i < size; i++)
            {
                for (int j = 0; j < size; j++)
                {
                    m_A[i, j] = tmp[i, j];
                }
            }
        }

        /// <summary>
        /// Right-multiplies, so this becomes this times m.
        /// </summary>
        public void mul(Matrix m)
        {
            mul(this, m);
        }

        //dimension of translation should be Matrix dimension(A.Length) minus one
        public void setTranslation(double[] translation)
        {
            int size = m_A.GetLength(0) ;
            // For a 4x4 matrix the offsets go into m_A[0,3], m_A[1,3] and m_A[2,3], and every
            // other entry is kept.
            for (int i = 0; i < size - 1; i++)
            {
                m_A[i, size - 1] = translation[i];
            }
        }
    }
}
