using System;
using System.Collections.Generic;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace Ralnovan.Core.Gfx
{
	public abstract class GraphicsNode : GraphicsObject, IDisposable
	{
		public GraphicsNode(GraphicsNode parent):base(parent)
		{
		}

		#region Public Properties

		/// <summary>
		/// determines wether the node gets rendered
		/// </summary>
		public bool Enabled
		{
			get { return _enabled; }
			set { _enabled = value; }
		}

		/// <summary>
		/// the material of the object
		/// </summary>
		public Material Material
		{
			get { return _material; }
			set { _material = value; }
		}

		/// <summary>
		/// the parent node
		/// </summary>
		public new GraphicsNode Parent
		{
			get { return Owner as GraphicsNode; }
			set { Owner = value; }
		}

		/// <summary>
		/// position of the node 
		/// </summary>
		public Vector3 Position
		{
			get { return _position; }
			set
			{
				_position = value;
				_localTransformDirty = true;
				// A local change also invalidates the combined transform of this node.
				_transformDirty = true;
			}
		}

		/// <summary>
		/// initial scaling of the node 
		/// </summary>
		public Vector3 Scaling
		{
			get { return _scaling; }
			set
			{
				_scaling = value;
				_localTransformDirty = true;
				_transformDirty = true;
			}
		}

		/// <summary>
		/// initial rotation of the node 
		/// </summary>
		public Quaternion Rotation
		{
			get { return _rotation; }
			set
			{
				_rotation = value;
				_localTransformDirty = true;
				_transformDirty = true;
			}
		}

		/// <summary>
		/// the local transform
		/// </summary>
		public Matrix LocalTransform
		{
			get
			{
				if (_localTransformDirty)
				{
					// DirectX multiplies row vectors, so scaling is applied first, then
					// rotation, then translation; the node turns in place at its position.
					_localTransform = Matrix.Scaling(_scaling) * Matrix.RotationQuaternion(_rotation) * Matrix.Translation(_position);

					_localTransformDirty = false;
				}

				return _localTransform;
			}
		}

		/// <summary>
		/// the cackulated transform
		/// </summary>
		public Matrix Transform
		{
			get
			{
				if (_transformDirty)
				{
					if (null != Parent)
					{
						// Local first, then the parent's full transform, which recurses up to the
						// root node.
						_transform = LocalTransform * Parent.Transform;
					}
					else
					{
						_transform = LocalTransform;
					}
				}

				return _transform;
			}
		}

		/// <summary>
		/// enumerates the sub nodes
		/// </summary>
		public IEnumerable<GraphicsNode> Nodes
		{
			get { return _nodes; }
		}
		#endregion

		#region Public Method

		/// <summary>
		/// adds a new node
		/// </summary>
		public void Add(GraphicsNode node)
		{
			if (null != node)
			{
				// Null nodes are ignored; the child's owner is set before it is listed.
				node.Parent = this;
				_nodes.Add(node);
			}
		}
		public void ClearNodes()
		{
			// Each child's Dispose clears its own children, so the whole subtree is released.
			while (_nodes.Count > 0)
			{
				IDisposable node = _nodes[0];
				if (null != node) node.Dispose();
				_nodes.RemoveAt(0);
			}
		}
		#endregion

		#region Members

		private Matrix _transform;
		private Vector3 _position = Vector3.Empty;
		private Vector3 _scaling = new Vector3(1.0f, 1.0f, 1.0f);
		private Quaternion _rotation = Quaternion.Identity;
		private Matrix _localTransform = Matrix.Identity;
		/// <summary>
		/// False is consistent because the identity matrix equals the result for unit scaling, zero
		/// position and identity rotation.
		/// </summary>
		private bool _localTransformDirty = false;
		private bool _transformDirty = true;
		private List<GraphicsNode> _nodes = new List<GraphicsNode>();
		private Material _material = new Material();
		private bool _enabled = true;

		#endregion
		public abstract void Draw();
    	public virtual void Dispose()
    	{
			ClearNodes();
		}
	}
}
