using UnityEngine;

namespace SolneDex.Bubble
{
	/// A 2-by-2 matrix. Stored in column-major order.
	public struct Matrix2x2
	{
		/// <summary>
		/// The parameter is unused, and both columns always start at zero.
		/// </summary>
		public Matrix2x2(bool zero = true)
		{
			ex = new Vector2();
			ey = new Vector2();
		}

        /// <summary>
        /// 获取逆矩阵
        /// </summary>
        /// <returns></returns>
		public Matrix2x2 GetInverse()
		{
			float a = ex.x, b = ey.x, c = ex.y, d = ey.y;
			Matrix2x2 B = new Matrix2x2();
			float det = a * d - b * c;
			// A singular matrix keeps det at 0, so the result is the zero matrix and not an error.
			if (det != 0.0f)
			{
				det = 1.0f / det;
			}

			// Inverse of [a b; c d] is (1/det)[d -b; -c a]. For example, [2 0; 0 4] gives [0.5 0;
			// 0 0.25].
			B.ex.x = det * d; B.ey.x = -det * b;
			B.ex.y = -det * c; B.ey.y = det * a;
			
			return B;
		}

        /// <summary>
        /// 矩阵乘法
        /// </summary>
        /// <param name="v"></param>
        /// <returns></returns>
		public Vector2 Mul(Vector2 v)
		{
			// Column-major storage gives the result ex*v.x + ey*v.y.
			return new Vector2(this.ex.x * v.x + ey.x * v.y, ex.y * v.x + ey.y * v.y);
		}
		/// The columns of the matrix.
		public Vector2 ex, ey;
	}
}
