/*
 * Provides camera image filters that share one base class. The base turns the component off when
 * the platform lacks image effects or the shader is missing or unsupported. It builds one hidden
 * material from the shader on first use and destroys it on disable. Each filter's OnRenderImage
 * copies its public settings into named shader properties every frame, rescaling some into the
 * range the shader expects, then blits the camera image through that material.
 */
using System;
using UnityEngine;

[AddComponentMenu("")]
[RequireComponent (typeof(Camera))]
public class CC_Base : MonoBehaviour {

	public Shader shader;

	/// <summary>
	/// The component owns this material: the material property builds it lazily and OnDisable
	/// destroys it, so re-enabling the component builds a fresh one.
	/// </summary>
	protected Material _material;

	protected virtual void Start () {
		// Disable if we don't support image effects
		if (!SystemInfo.supportsImageEffects) {
			enabled = false;
			return;
		}

		// Disable the image effect if the shader can't
		// run on the users graphics card
		if (!shader || !shader.isSupported)
			enabled = false;
	}

	/// <summary>
	/// Unity's null test is also true for a destroyed object, so the first access after OnDisable
	/// creates a new material. HideAndDontSave keeps it out of the hierarchy and out of saved
	/// scenes.
	/// </summary>
	protected Material material {
		get {
			if (_material == null) {
				_material = new Material(shader);
				_material.hideFlags = HideFlags.HideAndDontSave;
			}
			return _material;
		}
	}

	protected virtual void OnDisable () {
		if(_material)
		{
			// DestroyImmediate is used because these effects also run in edit mode, where Destroy
			// is not allowed.
			DestroyImmediate(_material);
		}
	}
}

[ExecuteInEditMode]
[AddComponentMenu("Colorful/Bleach Bypass")]
public class CC_BleachBypass : CC_Base {
	
	public float amount = 1f;

	private void OnRenderImage (RenderTexture source, RenderTexture destination) {
		// Properties are pushed every frame, so inspector edits show at once, even in edit mode.
		material.SetFloat("_amount", amount);
		Graphics.Blit (source, destination, material);
	}
}

[AddComponentMenu("Colorful/Double Vision")]
[ExecuteInEditMode]
public class CC_DoubleVision : CC_Base {

	public Vector2 displace = new Vector2(0.7f , 0f);
	public float amount = 1f;

	private void OnRenderImage (RenderTexture source, RenderTexture destination) {
		// Converts the offset from pixels to texture coordinates: the default 0.7 on a
		// 1400-pixel-wide screen becomes 0.0005.
		material.SetVector("_displace",new Vector2(displace.x/Screen.width,displace.y/Screen.height));
		material.SetFloat("_amount",amount);
		Graphics.Blit (source, destination, material);
	}
}

[ExecuteInEditMode]
[AddComponentMenu("Colorful/Fast Vignette")]
public class CC_FastVignette : CC_Base {
	
	public float sharpness = 10f;
	public float darkness = 30f;

	private void OnRenderImage (RenderTexture source, RenderTexture destination) {
		// Rescales the inspector values: sharpness 10 becomes 0.1 and darkness 30 becomes 0.6.
		material.SetFloat("_sharpness",sharpness * 0.01f);
		material.SetFloat("_darkness",darkness * 0.02f);
		Graphics.Blit (source, destination, material);
	}
}

[ExecuteInEditMode]
[AddComponentMenu("Colorful/LED")]
public class CC_Led : CC_Base {
	
	public float scale = 80f;
	public float brightness = 1f;

	private void OnRenderImage (RenderTexture source, RenderTexture destination) {
		material.SetFloat("_scale",scale);
		material.SetFloat("_brightness",brightness);
		Graphics.Blit (source, destination, material);
	}
}

[AddComponentMenu("Colorful/Photo Filter")]
[ExecuteInEditMode]
public class CC_PhotoFilter : CC_Base {

	public Color color = new Color(1f,0.5f,0.2f,1f);
	public float density = 0.35f;

	private void OnRenderImage (RenderTexture source, RenderTexture destination) {
		material.SetColor("_rgb",color);
		material.SetFloat("_density",density);
		Graphics.Blit (source, destination, material);
	}
}

[AddComponentMenu("Colorful/Pixelate")]
[ExecuteInEditMode]
public class CC_Pixelate : CC_Base {
	
	public float scale = 80f;

	private void OnRenderImage (RenderTexture source, RenderTexture destination) {
		material.SetFloat("_scale",scale);
		Graphics.Blit (source, destination, material);
	}
}

[ExecuteInEditMode]
[AddComponentMenu("Colorful/Posterize")]
public class CC_Posterize : CC_Base {

	public int levels = 4;

	private void OnRenderImage (RenderTexture source, RenderTexture destination) {
		material.SetFloat("_levels",levels);
		Graphics.Blit (source, destination, material);
	}
}

[ExecuteInEditMode]
[AddComponentMenu("Colorful/Radial Blur")]
public class CC_RadialBlur : CC_Base {

	public float amount = 0.1f;

	private void OnRenderImage (RenderTexture source, RenderTexture destination) {
		material.SetFloat("_amount", amount);
		Graphics.Blit (source, destination, material);
	}
}

[AddComponentMenu("Colorful/RGB Split")]
[ExecuteInEditMode]
public class CC_RGBSplit : CC_Base {

	public float amount = 0f;
	public float angle = 0f;

	private void OnRenderImage (RenderTexture source, RenderTexture destination) {
		// split and angle
		material.SetFloat("_rgbShiftAmount",amount * 0.001f);
		// Mathf.Cos and Mathf.Sin take radians, so angle is in radians; both are computed once per
		// frame here and passed in.
		material.SetFloat("_rgbShiftAngleCos",Mathf.Cos (angle));
		material.SetFloat("_rgbShiftAngleSin",Mathf.Sin (angle));
		Graphics.Blit (source, destination, material);	
	}
}

[AddComponentMenu("Colorful/Sharpen")]
[ExecuteInEditMode]
public class CC_Sharpen : CC_Base {

	public float strength = 0.6f;
	public float clamp = 0.05f;

	private void OnRenderImage (RenderTexture source, RenderTexture destination) {
		// One-pixel step in texture coordinates, about 0.00052 on a 1920-pixel-wide screen.
		material.SetFloat("_px",1f/Screen.width);
		material.SetFloat("_py",1f/Screen.height);
		material.SetFloat("_strength",strength);
		material.SetFloat("_clamp",clamp);
		Graphics.Blit (source, destination, material);
	}
}


[AddComponentMenu("Colorful/Threshold")]
[ExecuteInEditMode]
public class CC_Threshold : CC_Base {

	public float threshold = 128f;

	private void OnRenderImage (RenderTexture source, RenderTexture destination) {
		// Maps the 0 to 255 scale into 0 to 1; the default 128 becomes about 0.502.
		material.SetFloat("_threshold",threshold / 255f);
		Graphics.Blit (source, destination, material);
	}
}

[ExecuteInEditMode]
[AddComponentMenu("Colorful/Vibrance")]
public class CC_Vibrance : CC_Base {
	
	public float amount = 0f;

	private void OnRenderImage (RenderTexture source, RenderTexture destination) {
		// Scales by 0.02, so an amount of 50 reaches 1.
		material.SetFloat("_amount",amount * 0.02f);
		Graphics.Blit (source, destination, material);
	}
}
