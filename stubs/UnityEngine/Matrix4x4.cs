// Stands in for the Unity engine: 4x4 transformation matrices.
namespace UnityEngine
{
	/// <summary>
	/// A 4x4 matrix, rows by columns.
	/// </summary>
	public struct Matrix4x4
	{
		private float[] m_Values;

		private float[] Values
		{
			get
			{
				if (m_Values == null)
				{
					m_Values = new float[16];
				}
				return m_Values;
			}
		}

		/// <summary>
		/// The element at that row and column.
		/// </summary>
		public float this[int a_Row, int a_Column]
		{
			// Only a getter, where Unity can also set. Only the flat index is bounds-checked, so
			// row 0, column 5 reads element (1, 1) here, while Unity throws.
			get { return Values[a_Row * 4 + a_Column]; }
		}

		/// <summary>
		/// The identity matrix.
		/// </summary>
		public static Matrix4x4 identity
		{
			get
			{
				Matrix4x4 l_Matrix = new Matrix4x4();
				l_Matrix.m_Values = new float[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 };
				return l_Matrix;
			}
		}

		/// <summary>
		/// Translation, rotation and scale: scales, then rotates, then translates.
		/// </summary>
		public static Matrix4x4 TRS(Vector3 a_Position, Quaternion a_Rotation, Vector3 a_Scale)
		{
			Matrix4x4 l_Matrix = new Matrix4x4();
			float[] l_Values = new float[16];
			Vector3[] l_Axes = { a_Rotation * new Vector3(a_Scale.x, 0, 0), a_Rotation * new Vector3(0, a_Scale.y, 0), a_Rotation * new Vector3(0, 0, a_Scale.z), a_Position };
			for (int l_Column = 0; l_Column < 4; ++l_Column)
			{
				for (int l_Row = 0; l_Row < 3; ++l_Row)
				{
					l_Values[l_Row * 4 + l_Column] = l_Axes[l_Column][l_Row];
				}
			}
			l_Values[15] = 1.0f;
			l_Matrix.m_Values = l_Values;
			return l_Matrix;
		}

		/// <summary>
		/// The point transformed (with the translation).
		/// </summary>
		public Vector3 MultiplyPoint(Vector3 a_Point)
		{
			Vector3 l_Result = MultiplyVector(a_Point);
			// The bottom row is ignored and there is no division by w, so this works like Unity's
			// MultiplyPoint3x4. Unity's MultiplyPoint divides by the w from that row, so a
			// projective matrix gives different results.
			return new Vector3(l_Result.x + this[0, 3], l_Result.y + this[1, 3], l_Result.z + this[2, 3]);
		}

		/// <summary>
		/// The direction transformed (without the translation).
		/// </summary>
		public Vector3 MultiplyVector(Vector3 a_Vector)
		{
			Vector3 l_Result = Vector3.zero;
			for (int l_Row = 0; l_Row < 3; ++l_Row)
			{
				l_Result[l_Row] = this[l_Row, 0] * a_Vector.x + this[l_Row, 1] * a_Vector.y + this[l_Row, 2] * a_Vector.z;
			}
			return l_Result;
		}

		/// <summary>
		/// The inverse, by Gauss-Jordan elimination.
		/// </summary>
		public Matrix4x4 inverse
		{
			get
			{
				double[,] l_Work = new double[4, 8];
				for (int l_Row = 0; l_Row < 4; ++l_Row)
				{
					for (int l_Column = 0; l_Column < 4; ++l_Column)
					{
						l_Work[l_Row, l_Column] = this[l_Row, l_Column];
					}
					l_Work[l_Row, l_Row + 4] = 1.0;
				}
				for (int l_Column = 0; l_Column < 4; ++l_Column)
				{
					int l_Pivot = l_Column;
					for (int l_Row = l_Column + 1; l_Row < 4; ++l_Row)
					{
						if (System.Math.Abs(l_Work[l_Row, l_Column]) > System.Math.Abs(l_Work[l_Pivot, l_Column]))
						{
							l_Pivot = l_Row;
						}
					}
					for (int k = 0; k < 8; ++k)
					{
						double l_Swap = l_Work[l_Column, k];
						l_Work[l_Column, k] = l_Work[l_Pivot, k];
						l_Work[l_Pivot, k] = l_Swap;
					}
					double l_Divisor = l_Work[l_Column, l_Column];
					for (int k = 0; k < 8; ++k)
					{
						l_Work[l_Column, k] /= l_Divisor;
					}
					for (int l_Row = 0; l_Row < 4; ++l_Row)
					{
						double l_Factor = l_Work[l_Row, l_Column];
						if (l_Row != l_Column && l_Factor != 0.0)
						{
							for (int k = 0; k < 8; ++k)
							{
								l_Work[l_Row, k] -= l_Factor * l_Work[l_Column, k];
							}
						}
					}
				}
				Matrix4x4 l_Result = new Matrix4x4();
				l_Result.m_Values = new float[16];
				for (int l_Row = 0; l_Row < 4; ++l_Row)
				{
					for (int l_Column = 0; l_Column < 4; ++l_Column)
					{
						l_Result.m_Values[l_Row * 4 + l_Column] = (float)l_Work[l_Row, l_Column + 4];
					}
				}
				return l_Result;
			}
		}

		/// <summary>
		/// The product: a_Right applied first.
		/// </summary>
		public static Matrix4x4 operator *(Matrix4x4 a_Left, Matrix4x4 a_Right)
		{
			Matrix4x4 l_Result = new Matrix4x4();
			l_Result.m_Values = new float[16];
			for (int l_Row = 0; l_Row < 4; ++l_Row)
			{
				for (int l_Column = 0; l_Column < 4; ++l_Column)
				{
					float l_Sum = 0.0f;
					for (int k = 0; k < 4; ++k)
					{
						l_Sum += a_Left[l_Row, k] * a_Right[k, l_Column];
					}
					l_Result.m_Values[l_Row * 4 + l_Column] = l_Sum;
				}
			}
			return l_Result;
		}
	}
}
