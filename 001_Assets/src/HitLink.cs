/*
 * Draws a hit beam as one quad stretched from the bullet's start position to its hit position,
 * then fades its colour over the effect's time. SetBulletData must come first, storing the start
 * point and half-width. SetHitPosition then derives the direction and builds the mesh, and
 * OnNatureFrame animates the vertex colours each frame.
 */
using UnityEngine;
using System;
using Lib.Effect;

public class HitLink : AbsBulletEffect
{
	public float width = 0.5f;
	public Color startColor = Color.white;
	public Color endColor = new Color(1,1,1,0);

	Matrix4x4 m_localSpaceTransform;
	Mesh m_mesh;
	Vector3[] m_vertices;
	Color[] m_colors;
	Vector2[] m_uvs;
	int[] m_triangles;
	int          m_verticeNum;

	int    m_curTime;
	float m_meshSize;

	Vector3 m_startPos;
	Vector3 m_endPos;
	Vector3 m_forward;
	Vector3 m_left    = Vector3.zero;
	Vector3 m_right = Vector3.zero;
	
	private void Awake()
	{
		this.m_mesh = base.GetComponent<MeshFilter>().mesh;
	}
	void Start ()
	{
	}

	public override void SetBulletData(lib.Data.BulletData _bulletData)
	{
		base.SetBulletData(_bulletData);
		this.m_startPos = _bulletData.logicMoveData.position;
		this.m_curTime = 0;
		// Half-width of the beam in world units: bullet size times width, for example 2 × 0.5 = 1.
		this.m_meshSize = _bulletData.size * width;
	}
	public override void SetHitPosition(Vector3 _endPos)
	{
		base.SetHitPosition(_endPos);
		this.m_endPos = _endPos;
		this.m_forward = this.m_endPos - this.m_startPos;
		this.m_forward.Normalize();
		// Left is forward turned 90 degrees in the XY plane, so forward (1,0,0) gives (0,1,0).
		this.m_left.x = - this.m_forward.y;
		this.m_left.y = this.m_forward.x;
		this.m_left.z = this.m_forward.z;

		this.m_right.x = this.m_forward.y;
		this.m_right.y = -this.m_forward.x;
		this.m_right.z = this.m_forward.z;
		InitMesh();
	}


	private void InitMesh()
	{
		// Buffers are allocated once. The loop runs a single time and makes triangles (0,1,2) and
		// (2,1,3).
		if(this.m_verticeNum != 4)
		{
			this.m_verticeNum = 4;
			this.m_vertices = new Vector3[4];
			this.m_colors = new Color[4];
			this.m_uvs = new Vector2[4];
			this.m_triangles = new int[6];
			for ( int i=0;i< this.m_triangles.Length / 6;i++)
			{
				this.m_triangles[i*6] = i * 2;
				this.m_triangles[i*6+1] = i * 2 + 1;
				this.m_triangles[i*6+2] = i * 2 + 2;
				this.m_triangles[i*6+3] = i * 2 + 2;
				this.m_triangles[i*6+4] = i * 2 + 1;
				this.m_triangles[i*6+5] = i * 2 + 3;
			}
		}
		// Mesh vertices are local, so the world-space endpoints go through this object's current
		// world-to-local transform.
		this.m_localSpaceTransform = this.transform.worldToLocalMatrix;
		
		// Vertices 0 and 1 straddle the start point and 2 and 3 straddle the end point, each
		// offset by the half-width.
		this.m_vertices[0] = this.m_localSpaceTransform.MultiplyPoint(this.m_startPos - this.m_meshSize * this.m_left);
		this.m_vertices[1] = this.m_localSpaceTransform.MultiplyPoint(this.m_startPos + this.m_meshSize * this.m_left);
		this.m_vertices[2] = this.m_localSpaceTransform.MultiplyPoint(this.m_endPos - this.m_meshSize * this.m_left);
		this.m_vertices[3] = this.m_localSpaceTransform.MultiplyPoint(this.m_endPos + this.m_meshSize * this.m_left);
		
		this.m_colors[0] = this.startColor;
		this.m_colors[1] = this.startColor;
		this.m_colors[2] = this.startColor;
		this.m_colors[3] = this.startColor;

		// U runs from 1 at the start to 0 at the hit point.
		this.m_uvs[0] = new Vector2(1.0f, 0);
		this.m_uvs[1] = new Vector2(1.0f, 1.0f);
		this.m_uvs[2] = new Vector2(0, 0);
		this.m_uvs[3] = new Vector2(0, 1.0f);

		this.m_mesh.vertices = this.m_vertices;
		this.m_mesh.colors = this.m_colors;
		this.m_mesh.uv = this.m_uvs;
		this.m_mesh.triangles = m_triangles;
		
		this.m_mesh.RecalculateBounds();
	}

	public override void OnNatureFrame(int _deltaTime)
	{
		base.OnNatureFrame(_deltaTime);

		if(this.m_bulletData == null)
		{
			return;
		}
		
		this.m_curTime += _deltaTime;

		if(this.m_curTime <= this.time)
		{
			// The fade fraction is elapsed time over total time, so 50 of 200 is a quarter of the
			// way to endColor. Once the time has passed, the beam turns black.
			float _a = this.m_curTime * 1.0f / this.time;
			_a = Mathf.Clamp(_a,0,1);
			this.m_colors[0] = Color.Lerp(this.startColor,this.endColor,_a);
		}
		else
		{
			this.m_colors[0] = Color.black;
		}
		this.m_colors[1] = this.m_colors[0];
		this.m_colors[2] = this.m_colors[0];
		this.m_colors[3] = this.m_colors[0];
		
		this.m_mesh.colors = this.m_colors;
	}
	public override void OnLogicFrame(int _deltaTime)
	{
	}
}
