/*
 * Draws a fog trail as one quad laid along the object's local x axis. The head edge stays at the
 * local origin, and the tail edge sits at the distance from the oldest kept logic sample to the
 * object's position. UV x follows the distance from the first recorded position, scaled by texLen
 * and shifted by a random-looking phase taken in Reset, so the texture scrolls with distance
 * rather than stretching. Each nature frame resizes the bounds from the trail length, and the mesh
 * is rebuilt only while the renderer is visible. SetBulletData calls Reset, so a pooled instance
 * can be reused.
 */
using System;
using System.Collections.Generic;
using Lib.Effect;
using lib.Data;
using UnityEngine;

public class FogTrail : AbsBulletEffect
{
	public bool isLine = true;
	public float width = 0.01f;
	/// <summary>
	/// World distance covered by one repeat of the texture along UV x.
	/// </summary>
	public float texLen = 30.0f;
	private List<Vector4> m_logicPositions;
	private Matrix4x4 m_localSpaceTransform;
	private Vector3 m_lastLogicPosition = Vector3.zero;
	private Vector3 m_upDir = Vector3.up;
	private Vector3 m_firstPosition = Vector3.zero;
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
	private MeshFilter m_meshFilter;
	private MeshRenderer m_meshRenderer;
	private Material m_trailMaterial;
	private int m_logicTime;
	private int m_displayTime;
	private int m_curTime;
	private float m_disappearTime;
	public Color startColor = Color.white;
	public Color endColor = new Color(1 , 1 , 1 , 0);
	private float m_meshSize;
	/// <summary>
	/// Fractional part of the unscaled time at Reset, between 0 and 1, so each reuse starts the
	/// texture at a different phase.
	/// </summary>
	private float offsetUV;
	float m_boundLen = 1;
	int mPrintNum = 3;
	bool m_firstAdd = false;

	Vector3 m_boundCenter;
	Vector3 m_boundSize;
	Bounds m_meshBound;

	bool m_isVisible;

	void Awake()
	{
		m_meshFilter = GetComponent<MeshFilter>();
		// The trail creates its own mesh so its vertices and bounds are separate from other
		// instances; UpdateBounds later replaces this first box.
		m_mesh = new Mesh();
		m_meshRenderer = GetComponent<MeshRenderer>();


		m_boundCenter = new Vector3( m_boundLen * 0.5f , 0f , 0f );
		m_boundSize = new Vector3( m_boundLen * 0.5f , width , 0f );
		m_meshBound = new Bounds( m_boundCenter , m_boundSize );
		m_mesh.bounds = m_meshBound;
		m_meshFilter.mesh = m_mesh;
	}

	public override void Reset()
	{
		m_bulletData = null;
		m_lastLogicPosition = Vector3.zero;
		m_firstPosition = Vector3.zero;
		m_startPosition = Vector3.zero;
		m_logicTime = 0;
		m_curTime = 0;
		m_displayTime = 0;
		// For example, an unscaled time of 12.35 gives 0.35.
		offsetUV = Time.unscaledTime - Mathf.FloorToInt( Time.unscaledTime );
		m_lastLogicPosition = Vector3.zero;
		m_logicPositions = new List<Vector4>();
		m_firstAdd = false;
		// Moves the tail onto the head so a reused trail has zero length until UpdateMesh writes
		// the tail again.
		if ( m_vertices != null )
		{
			m_vertices[ 0 ] = m_vertices[ 2 ];
			m_vertices[ 1 ] = m_vertices[ 3 ];
			m_mesh.vertices = m_vertices;
		}
	}

	public override void SetBulletData( BulletData _bulletData )
	{
		// Reset runs first so the sample list and the first-position flag are fresh before the new
		// data is applied.
		this.Reset();
		base.SetBulletData( _bulletData );
		// Unlike the bullet trail, fading starts at lifeTime itself.
		m_disappearTime = m_bulletData.lifeTime;

		m_meshSize = m_bulletData.size * width;
	}

	public override void Stop()
	{
		base.Stop();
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

		// Bounds are updated before the visibility check so that culling sees the current trail
		// length even on frames when the mesh is skipped.
		UpdateBounds();

		if ( m_meshRenderer.isVisible )
		{
			UpdateMesh();
		}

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

	/// <summary>
	/// Spans the box on local x from 0 to the trail length, with a minimum of 1; a length of 3
	/// gives centre x 1.5 and extents x 1.5.
	/// </summary>
	void UpdateBounds()
	{
		if ( m_logicPositions.Count > 0 )
		{
			Vector4 v1 = m_logicPositions[ 0 ];
			m_startPosition.x = v1.x;
			m_startPosition.y = v1.y;
			m_startPosition.z = v1.z;
			float boundLen1 = ( m_startPosition - this.transform.position ).magnitude;
			if ( boundLen1 < 1 )
			{
				boundLen1 = 1;
			}
			m_boundCenter.x = boundLen1 * 0.5f;
			m_boundSize.x = m_boundCenter.x;
			m_meshBound.center = m_boundCenter;
			m_meshBound.extents = m_boundSize;
			m_mesh.bounds = m_meshBound;
		}
	}

	void UpdateMesh()
	{
		if ( m_curTime >= 0 )
		{
			m_localSpaceTransform = transform.worldToLocalMatrix;
			m_displayPosition = transform.position;
			// Only the display position is flattened to z 0 before it is used for distance and UV.
			m_displayPosition.z = 0f;
			if ( m_verticeNum != 4 )
			{
				m_verticeNum = 4;
				m_vertices = new Vector3[ 4 ];
				m_colors = new Color[ 4 ];
				m_uvs1 = new Vector2[ 4 ];
				m_uvs2 = new Vector2[ 4 ];

				m_triangles = new int[ 6 ];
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

				// Head vertices are set once, at the local origin ±m_meshSize on y, because
				// m_upDir keeps its default up.
				m_vertices[ 2 ] = -m_meshSize * m_upDir;
				m_vertices[ 3 ] = m_meshSize * m_upDir;

				m_mesh.vertices = m_vertices;
				m_mesh.uv = m_uvs1;
				m_mesh.uv2 = m_uvs2;
				m_mesh.triangles = m_triangles;
			}
			Vector4 v1 = m_logicPositions[ 0 ];
			m_startPosition.x = v1.x;
			m_startPosition.y = v1.y;
			m_startPosition.z = v1.z;

			float uv_y = (float)( m_curTime - m_disappearTime ) / (float)time;
			uv_y = Mathf.Clamp( uv_y , 0 , 1 );
			// With texLen 30 and the oldest sample 15 units from the first position, UV x is 0.5 +
			// offsetUV.
			m_uv11.x = ( m_startPosition - m_firstPosition ).magnitude / texLen + offsetUV;
			m_uv12.x = m_uv11.x;
			m_uv21.x = ( m_displayPosition - m_firstPosition ).magnitude / texLen + offsetUV;
			m_uv22.x = m_uv21.x;

			// The quad always extends along local +x, wherever the oldest sample lies in local
			// space.
			float verticeSx = Vector3.Distance( m_startPosition , m_displayPosition );
			this.m_vertices[ 0 ] = new Vector3( verticeSx , -m_meshSize , 0.0f );
			this.m_vertices[ 1 ] = new Vector3( verticeSx , m_meshSize , 0.0f );

			m_colors[ 0 ] = endColor;
			m_colors[ 1 ] = endColor;
			m_colors[ 2 ] = Color.Lerp( startColor , endColor , uv_y );
			m_colors[ 3 ] = m_colors[ 2 ];

			m_uvs1[ 0 ] = m_uv11;
			m_uvs1[ 1 ] = m_uv12;
			m_uvs1[ 2 ] = m_uv21;
			m_uvs1[ 3 ] = m_uv22;

			m_mesh.vertices = m_vertices;
			m_mesh.uv = m_uvs1;
			m_mesh.colors = m_colors;
		}
	}

	public override void OnLogicFrame( int _deltaTime )
	{
		m_logicTime = m_bulletData.logicMoveData.GetMoveTime();

		if ( !m_stop )
		{
			Vector3 pos = m_bulletData.logicMoveData.position;
			m_logicPositions.Add( new Vector4( pos.x , pos.y , pos.z , m_logicTime ) );
			// The first position is taken once per Reset and serves as the UV origin.
			if ( !m_firstAdd )
			{
				m_firstAdd = true;
				m_firstPosition = new Vector3( pos.x , pos.y , pos.z );
			}
		}
		// Keeps at least one sample and drops those older than `time`, as in the bullet trail.
		while ( m_logicPositions.Count > 1 && m_logicTime - m_logicPositions[ 0 ].w > time )
		{
			m_logicPositions.RemoveAt( 0 );
		}
	}
}
