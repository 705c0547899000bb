/*
 * Keeps a time-ordered list of samples of the object's world position for a spray trail. Each
 * Update adds one sample, drops expired ones from the oldest end, moves the rest and sizes mesh
 * buffers for two vertices per sample.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Lib.Fight.Effect
{
	public class SprayTrail : MonoBehaviour
	{
		public float lifeTime = 0.5f;
		public float width = 0.01f;
		public Color startColor = Color.white;
		public Color endColor = new Color(1,1,1,0);

		Vector3 mLastPosition = Vector3.zero;
		List<ParticleData>	mParticles;
		Matrix4x4 mLocalSpaceTransform;
		Vector3 mUpDir;
		Mesh m_mesh;
		Vector3[] m_vertices;
		Color[] m_colors;
		Vector2[] m_uvs;
		int[] m_triangles;
		int          m_verticeNum;
		
		private MeshRenderer m_meshRenderer;
		private Material m_trailMaterial;

		int    m_logicTime;			//定位时间
		int    m_displayTime;			//显示时间
		int    m_curTime;				//当前时间
		float m_disappearTime;		//消失时间

		float m_meshSize;

		private void Awake()
		{
			this.m_mesh = base.GetComponent<MeshFilter>().mesh;
			// Mesh bounds start empty at the origin.
			this.m_mesh.bounds = new Bounds(Vector3.zero,Vector3.zero);
			this.mParticles = new List<ParticleData>();
		}

		void Start ()
		{
		
		}
		public void Stop()
		{

		}
		public void Update()
		{
			float _currentTime = Time.time;

			this.mParticles.Add( this.GetParticle() );
			ParticleData _particle = null;
			// Samples are appended in time order, so expired ones sit only at the front; removal
			// stops at the first sample younger than lifeTime.
			while(mParticles.Count > 0)
			{
				_particle = mParticles[0];
				if(_currentTime - _particle.time <= this.lifeTime)
				{
					break;
				}
				this.RecycleParticle(_particle);
				mParticles.RemoveAt(0);
				
			}
			// Fewer than two samples can't form a strip segment.
			if(mParticles.Count < 2)
			{
				return;
			}
			this.UpdateAllParticles();
			this.UpdateTrail();
		}
		private void UpdateAllParticles()
		{
			ParticleData _particle = null;

			Vector3 _pos;
			Vector3 _lastPos = Vector3.zero;
			float _deltaTime = Time.deltaTime;
			for ( int i=0;i< mParticles.Count;i++)
			{
				_particle = this.mParticles[i];
				// The oldest sample stays fixed as an anchor. Each later sample drifts by its
				// speed and is pulled toward the previously updated sample by 10% of the gap per
				// second.
				if( i==0 )
				{
					_pos = _particle.position;
					_lastPos = _pos;
					continue;
				}
				_particle.position += _deltaTime * _particle.speed;
				_particle.position += (_lastPos - _particle.position) * 0.1f * _deltaTime;
				_lastPos = _particle.position;
			}
		}
		private void UpdateTrail()
		{
			// Buffers only grow. There are two vertices per sample, and n samples make n-1 quads,
			// so 5 samples give 10 vertices and 24 indices.
			if(this.m_vertices == null || this.m_vertices.Length < mParticles.Count * 2)
			{
				this.m_vertices = new Vector3[mParticles.Count * 2];
				this.m_colors = new Color[m_vertices.Length];
				this.m_uvs = new Vector2[m_vertices.Length];
				this.m_triangles = new int[(m_vertices.Length - 2) * 3];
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
			mLocalSpaceTransform = transform.worldToLocalMatrix;
			for (int i=0;i< mParticles.Count;i++)
			{
				ParticleData particle = mParticles[i];
			}
			
		}
		private ParticleData GetParticle()
		{
			return new ParticleData()
			{
				position = this.transform.position,
				time = Time.time,
                speed = base.transform.TransformVector(-1, 0, 0)*0.3f
			};
		}
		private void RecycleParticle(ParticleData _data)
		{
		}
	}
}
