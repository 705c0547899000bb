/*
 * Draws a bullet trail as one quad stretched from the oldest kept logic position of the bullet to
 * the object's current position. OnLogicFrame records each logic position with its move time and
 * drops samples older than `time`. OnNatureFrame rebuilds the quad's vertices, UVs and colours
 * from the oldest sample, then reads the display move time for the next frame. SetBulletData must
 * run before either frame callback because it creates the sample list and sets the fade timing.
 */
using System;
using System.Collections.Generic;
using Lib.Effect;
using lib.Data;
using UnityEngine;

public class BulletTrail : AbsBulletEffect
{
	public bool isLine = true;
	public float width = 0.01f;
	/// <summary>
	/// Samples ordered oldest first, with xyz the logic position and w the logic move time it was
	/// recorded at; drawing reads only entry 0.
	/// </summary>
	private List<Vector4> m_logicPositions;
	private Matrix4x4 m_localSpaceTransform;
	private Vector3 m_lastLogicPosition = Vector3.zero;
	private Vector3 m_upDir;
	private Mesh m_mesh;
	private Vector3[] m_vertices;
	private Color[] m_colors;
	private Vector2[] m_uvs1;
	private Vector2[] m_uvs2;
	private Vector2 m_uv11;
	private Vector2 m_uv12;
	private Vector2 m_uv21;
	private Vector2 m_uv22;
	private int[] m_triangles;
	private int m_verticeNum;
	private MeshRenderer m_meshRenderer;
	private Material m_trailMaterial;
	private int m_logicTime;
	private int m_displayTime;
	private int m_curTime;
	private float m_disappearTime;
	public Color startColor = Color.white;
	public Color endColor = new Color(1, 1, 1, 0);
	private float m_meshSize;

	void Awake()
	{
		m_mesh = GetComponent<MeshFilter>().mesh;
		m_mesh.bounds = new Bounds(Vector3.zero, Vector3.zero);
	}

	void Start()
	{

	}

	public override void SetBulletData( BulletData _bulletData )
	{
		base.SetBulletData( _bulletData );
		// Fading starts a fifth of `time` before lifeTime: lifeTime 1000 and time 500 give 1000 -
		// 100 = 900.
		m_disappearTime = m_bulletData.lifeTime - time / 5.0f;
		m_logicTime = 0;
		m_curTime = 0;
		m_displayTime = 0;
		m_lastLogicPosition = Vector3.zero;
		m_logicPositions = new List<Vector4>();
		m_meshSize = m_bulletData.size * width;
	}

	public override void Stop()
	{
		base.Stop();
		// Lowers the fade start to the last display time seen before stopping, so the fade counts
		// from the stop.
		if ( m_disappearTime > m_displayTime )
		{
			m_disappearTime = m_displayTime;
		}
	}

	public override void OnNatureFrame( int _deltaTime )
	{
		if ( m_bulletData == null )
		{
			return;
		}

		if ( m_logicPositions.Count <= 0 )
		{
			return;
		}

		if ( m_curTime >= 0 )
		{
			m_localSpaceTransform = transform.worldToLocalMatrix;
			m_displayPosition = transform.position;
			m_upDir = transform.TransformDirection( Vector3.up );

			if ( isLine )
			{
				if ( m_verticeNum != 4 )
				{
					m_verticeNum = 4;
					m_vertices = new Vector3[ 4 ];
					m_colors = new Color[ 4 ];
					m_uvs1 = new Vector2[ 4 ];
					m_uvs2 = new Vector2[ 4 ];

					m_triangles = new int[ 6 ];
					// Runs once (6 / 6), giving triangles (0,1,2) and (2,1,3), which join the tail
					// pair 0,1 to the head pair 2,3.
					for ( int i = 0; i < m_triangles.Length / 6; i++ )
					{
						m_triangles[ i * 6 ] = i * 2;
						m_triangles[ i * 6 + 1 ] = i * 2 + 1;
						m_triangles[ i * 6 + 2 ] = i * 2 + 2;

						m_triangles[ i * 6 + 3 ] = i * 2 + 2;
						m_triangles[ i * 6 + 4 ] = i * 2 + 1;
						m_triangles[ i * 6 + 5 ] = i * 2 + 3;
					}
					m_uvs1[ 0 ] = new Vector2( 1f , 0 );
					m_uvs1[ 1 ] = new Vector2( 1 , 1 );
					m_uvs1[ 2 ] = new Vector2( 0 , 0 );
					m_uvs1[ 3 ] = new Vector2( 0f , 1 );

					m_uvs2[ 0 ] = new Vector2( 1f , 0 );
					m_uvs2[ 1 ] = new Vector2( 1 , 1 );
					m_uvs2[ 2 ] = new Vector2( 0 , 0 );
					m_uvs2[ 3 ] = new Vector2( 0f , 1 );

					m_uv11 = m_uvs2[ 0 ];
					m_uv12 = m_uvs2[ 1 ];
					m_uv21 = m_uvs2[ 2 ];
					m_uv22 = m_uvs2[ 3 ];

					m_mesh.vertices = m_vertices;
					m_mesh.uv = m_uvs1;
					m_mesh.uv2 = m_uvs2;
					m_mesh.triangles = m_triangles;
				}
				Vector4 v1 = m_logicPositions[ 0 ];
				m_startPosition.x = v1.x;
				m_startPosition.y = v1.y;
				m_startPosition.z = v1.z;

				float uv_y = 0;
				// With time 500 and fade start 900, m_curTime 950 gives 0.1, or 0.7 once stopped,
				// or 0.4 in the end state; after clamping this picks the head colour between
				// startColor and endColor.
				if ( this.m_stop )
				{
					uv_y = (float)( m_curTime - m_disappearTime ) / (float)time + 0.6f;
				}
				else if ( this.m_end )
				{
					uv_y = (float)( m_curTime - m_disappearTime ) / (float)time + 0.3f;
				}
				else
				{
					uv_y = (float)( m_curTime - m_disappearTime ) / (float)time;
				}

				float uv_x;
				// Before `time` has passed, the head UV x grows (250 of 500 gives 0.5) and reveals
				// the texture; after that the head stays at 1 and the tail UV x follows the fade.
				if ( m_curTime < time )
				{
					uv_x = m_curTime / (float)time;
					m_uv11.x = uv_x;
					m_uv12.x = uv_x;
					m_uv21.x = 0;
					m_uv22.x = 0;
				}
				else
				{
					uv_x = (float)( m_curTime - m_disappearTime ) / (float)time;
					uv_x = Mathf.Clamp( uv_x , 0 , 1 );
					m_uv11.x = 1;
					m_uv12.x = 1;
					m_uv21.x = uv_x;
					m_uv22.x = uv_x;
				}
				uv_y = Mathf.Clamp( uv_y , 0 , 1 );

				// Each pair is offset by ±m_meshSize along the transform's up direction and
				// converted to local space, because the mesh is drawn in object space.
				m_vertices[ 0 ] = m_localSpaceTransform.MultiplyPoint( m_startPosition - m_meshSize * m_upDir );
				m_vertices[ 1 ] = m_localSpaceTransform.MultiplyPoint( m_startPosition + m_meshSize * m_upDir );
				m_vertices[ 2 ] = m_localSpaceTransform.MultiplyPoint( m_displayPosition - m_meshSize * m_upDir );
				m_vertices[ 3 ] = m_localSpaceTransform.MultiplyPoint( m_displayPosition + m_meshSize * m_upDir );

				m_colors[ 0 ] = endColor;
				m_colors[ 1 ] = endColor;
				m_colors[ 2 ] = Color.Lerp( startColor , endColor , uv_y );
				m_colors[ 3 ] = m_colors[ 2 ];

				m_uvs1[ 0 ] = m_uv11;
				m_uvs1[ 1 ] = m_uv12;
				m_uvs1[ 2 ] = m_uv21;
				m_uvs1[ 3 ] = m_uv22;
			}
		}
		m_mesh.vertices = m_vertices;
		m_mesh.uv = m_uvs1;
		m_mesh.colors = m_colors;
		m_mesh.RecalculateBounds();

		// m_curTime is set after drawing, so each rebuild uses the time from the previous nature
		// frame; once stopped, m_displayTime freezes while m_curTime keeps growing, which drives
		// the fade.
		if ( !m_stop && m_bulletData != null )
		{
			m_displayTime = m_bulletData.displayMoveData.GetMoveTime();
			m_curTime = m_displayTime;
		}
		else
		{
			m_curTime = m_bulletData.displayMoveData.GetMoveTime();
		}

	}

	public override void OnLogicFrame( int _deltaTime )
	{
		m_logicTime = m_bulletData.logicMoveData.GetMoveTime();

		if ( !m_stop )
		{
			Vector3 pos = m_bulletData.logicMoveData.position;
			m_logicPositions.Add( new Vector4( pos.x , pos.y , pos.z , m_logicTime ) );
		}
		// Keeps at least one sample; with time 500 at logic time 1200, samples stamped 600, 700
		// and 800 lose only 600, because 1200 - 700 is not greater than 500.
		while ( m_logicPositions.Count > 1 && m_logicTime - m_logicPositions[ 0 ].w > time )
		{
			m_logicPositions.RemoveAt( 0 );
		}
	}

}
