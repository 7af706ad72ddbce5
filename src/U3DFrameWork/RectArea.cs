using UnityEngine;

namespace U3DFrameWork
{
	/// <summary>
	/// Axis-aligned rectangle on the ground plane: the Vector2 y holds world z.
	/// </summary>
	public class RectArea
	{
		private Vector2 m_pos;
		
		//			A		D			//m_a (  pos.x - width/2 ,  pos.y - height /2  )
		//								//m_b (  pos.x + width/2 ,  pos.y - height /2  )	
		//          |	M	|				//m_c (  pos.x + width/2 ,  pos.y + height /2  )
		//			|		|			//m_d (  pos.x - width/2 ,  pos.y + height /2  )
		//          B 		C		

		private Vector2 m_a;
		private Vector2 m_b;
		private Vector2 m_c;
		private Vector2 m_d;
		
		private	float m_width;
		private	float m_height;
		
		public float	panX;
		public  float	panZ;
		
		
		public RectArea ()	{
		
		}
	
		
		/// <summary>
		/// Sets the init pos. and init Area
		/// </summary>
		/// <param name="originalPos">original position.</param>
		/// <param name="w">The width.</param>
		/// <param name="h">The height.</param>
		/// <param name="panX">Pan x.</param>
		/// <param name="panZ">Pan z.</param>
		public void setInit( Vector3 originalPos , float w , float h , float panX=0 , float panZ =0)
		{
			
			// mPos ignores the pan offsets, so it can differ from the rectangle's true centre.
			m_pos.x = originalPos.x;
			m_pos.y = originalPos.z;
			m_width = w;
			m_height = h;
			
			// Corners are offset by the pan, for example pos x 10, w 4, panX 1 gives x from 9 to
			// 13.
			m_a = new Vector2 ( originalPos.x - w / 2 +panX , originalPos.z - h /2 +panZ);
			m_b = new Vector2 ( originalPos.x + w / 2 +panX, originalPos.z - h /2 +panZ);
			m_c = new Vector2 ( originalPos.x + w / 2 +panX, originalPos.z + h /2 +panZ);
			m_d = new Vector2 ( originalPos.x - w / 2 +panX , originalPos.z + h /2 +panZ);
		}	


		public Vector2 mPos {
			get{
				return m_pos;
			}
		}

		public Vector2 a {
			get{
				return m_a;
			}
		}

		public Vector2 b {
			get{
				return m_b;
			}
		}

		public Vector2 c {
			get{
				return m_c;
			}
		}

		public Vector2 d {
			get{
				return m_d;
			}
		}

		/// <summary>
		/// Edges count as inside. Only corners a and c are read, so a negative width or height
		/// makes every test false.
		/// </summary>
		public static bool isContains ( RectArea ra , Vector3 pos) {

			if (pos.x >= ra.a.x) {
				if (pos.x <= ra.c.x) {
					if (pos.z >= ra.a.y) {
						if (pos.z <= ra.c.y) {
							return true;
						}
					}
				}
			}
			return false;

		}
	}

}
