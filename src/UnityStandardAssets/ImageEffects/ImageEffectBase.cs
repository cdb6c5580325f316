using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	/// <summary>
	/// Base of the camera image effects: gives them a material made once from their shader.
	/// </summary>
	public class ImageEffectBase : MonoBehaviour
	{
		public Shader shader;
		private Material m_Material;

		protected Material material
		{
			get
			{
				if (m_Material == null)
					m_Material = new Material (shader);
				return m_Material;
			}
		}
	}
}
