/*
 * Shows a hit effect on the object's own mesh, scaled by bullet size and faded from the start
 * colour to the end colour over the effect's time. SetBulletData resets the clock and sizes the
 * mesh, and OnNatureFrame updates the colours.
 */
using UnityEngine;
using Lib.Effect;

public class HitSprite : AbsBulletEffect
{
	public float width = 0.5f;
	public Color startColor = Color.white;
	public Color endColor = new Color(1,1,1,0);

	Mesh m_mesh;

	Color[] m_colors;
	Vector3[] m_vertices;
	float m_meshSize = 1.0f;
	int          m_verticeNum;

	int    m_curTime;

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
		this.m_curTime = 0;
		
		this.InitMesh();
		SetMeshSize(_bulletData.size * width);
	}
	private void SetMeshSize(float _size)
	{
		Vector3[] _vertices = this.m_mesh.vertices;
		for(int i=0;i<_vertices.Length;i++)
		{
			// Divides by the previous size so scaling doesn't compound when the effect is reused:
			// going from 1 to 0.75 and then from 0.75 to 1 restores the original.
			_vertices[i] = _vertices[i] * _size / this.m_meshSize;
		}
		this.m_mesh.vertices = _vertices;
		this.m_meshSize = _size;
		this.m_mesh.RecalculateBounds();
	}

	private void InitMesh()
	{
		this.m_vertices = this.m_mesh.vertices;
		this.m_colors = new Color[this.m_vertices.Length];
		
		// Only indices 0 to 3 are written, so the mesh needs at least four vertices.
		this.m_colors[0] = this.startColor;
		this.m_colors[1] = this.startColor;
		this.m_colors[2] = this.startColor;
		this.m_colors[3] = this.startColor;
		
		this.m_mesh.colors = this.m_colors;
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
			// Elapsed time over total time picks the colour; the colour turns black once the time
			// runs out.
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
