/*
 * Camera image effect that twirls the rendered frame. Each rendered image goes to the shared
 * distortion routine together with this component's angle, center and radius and the base class
 * material.
 */
using System;
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	[ExecuteInEditMode]
	[AddComponentMenu("Image Effects/Displacement/Twirl")]
	public class Twirl : ImageEffectBase
	{
		public Vector2 radius = new Vector2(0.3F, 0.3F);
		/// <summary>
		/// Range only limits the inspector slider.
		/// </summary>
		[Range(0.0F, 360.0F)]
		public float angle = 50;
		public Vector2 center = new Vector2(0.5F, 0.5F);

		// Called by camera to apply image effect
		void OnRenderImage (RenderTexture source, RenderTexture destination)
		{
			ImageEffects.RenderDistortion (material, source, destination, angle, center, radius);
		}
	}
}
