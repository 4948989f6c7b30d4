/*
 * Maps a single Weight from 0 to 1 onto snow intensity. It drives particle lifetime, emission,
 * speed and sideways velocity, fog opacity, sun brightness and sky color. Weight is clamped every
 * frame, and the settings are recomputed only when it changes.
 */
using UnityEngine;

public class SnowController : MonoBehaviour {
	float _Weight;
	float _MaxLight;

	public ParticleSystem Particle;
	public float MinLifeTime = 5;
	public float MaxLifeTime = 10;
	public float MinEmmision = 10;
	public float MaxEmmision= 50;
	public float MinSpeed = 1;
	public float MaxSpeed = 5;
	public Vector2 MinVelocity = new Vector2(-0.5f, 0.5f);
	public Vector2 MaxVelocity = new Vector2(0.5f, 3);
	public Light SunLight;
	public Material SkyMaterial;
	public UnityEngine.UI.Image FogImage;
	public float MaxFog = 0.35f;
	public float MinLight = 0.7f;
	public Color StartSkyColor = Color.white;
	public Color EndSkyColor;

	public float Weight { get; set; }

	void Start() {
		// The sun's starting intensity becomes its brightness at zero weight.
		_MaxLight = SunLight.intensity;
	}

	void Update() {
		if (Particle != null) {
			Weight = Mathf.Clamp01(Weight);
			// Caching the last applied value skips the particle, light and material writes on
			// frames where Weight has not changed.
			if (_Weight != Weight) {
				_Weight = Weight;
				
				// Heavier snow gives shorter lifetimes: at weight 1 particles live MinLifeTime
				// seconds, and at weight 0 they live MaxLifeTime seconds.
				Particle.startLifetime = Mathf.Lerp(MinLifeTime, MaxLifeTime, 1 - _Weight);

				var emission = Particle.emission;
				// The rate is a struct copy, so it is written back through emission.rate after
				// both limits are set.
				var rate = emission.rate;
				var emissionValue = Mathf.Lerp(MinEmmision, MaxEmmision, _Weight);
				rate.constantMax = emissionValue;
				rate.constantMin = emissionValue;
				emission.rate = rate;

				Particle.startSpeed = Mathf.Lerp(MinSpeed, MaxSpeed, _Weight);

				// MinVelocity and MaxVelocity each hold a range, x at weight 0 and y at weight 1.
				// At weight 0.5 the defaults give an x velocity between 0 and 1.75.
				var vel = Particle.velocityOverLifetime;
				vel.x = new ParticleSystem.MinMaxCurve() {
					mode = ParticleSystemCurveMode.TwoConstants,
					constantMin = Mathf.Lerp(MinVelocity.x, MinVelocity.y, _Weight),
					constantMax = Mathf.Lerp(MaxVelocity.x, MaxVelocity.y, _Weight), 
				};

				var fog = FogImage.color;
				// Fog alpha runs from 0 to MaxFog, which defaults to 0.35.
				fog.a = MaxFog * _Weight;
				FogImage.color = fog;

				// The sun dims from its starting intensity down to MinLight at full weight.
				SunLight.intensity = Mathf.Lerp(MinLight, _MaxLight, 1 - _Weight);

				SkyMaterial.color = Color.Lerp(StartSkyColor, EndSkyColor, Weight);
			}
		}
	}
}
