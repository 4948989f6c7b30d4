// Stand-in for Unity's UnityEngine.ParticleSystem: its settings, with the module structs writing
// through to the system as in Unity; no particles are simulated.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public float startLifetime = 5;
        public float startSpeed = 5;
        [SerializeField] MinMaxCurve _EmissionRate = new MinMaxCurve(10);
        [SerializeField] MinMaxCurve _VelocityX;

        public EmissionModule emission { get { return new EmissionModule(this); } }
        public VelocityOverLifetimeModule velocityOverLifetime { get { return new VelocityOverLifetimeModule(this); } }

        public struct MinMaxCurve
        {
            public ParticleSystemCurveMode mode;
            public float constantMin;
            public float constantMax;

            public MinMaxCurve(float constant)
            {
                mode = ParticleSystemCurveMode.Constant;
                constantMin = constantMax = constant;
            }
        }

        public struct EmissionModule
        {
            readonly ParticleSystem _System;
            internal EmissionModule(ParticleSystem system) { _System = system; }
            public MinMaxCurve rate { get { return _System._EmissionRate; } set { _System._EmissionRate = value; } }
        }

        public struct VelocityOverLifetimeModule
        {
            readonly ParticleSystem _System;
            internal VelocityOverLifetimeModule(ParticleSystem system) { _System = system; }
            public MinMaxCurve x { get { return _System._VelocityX; } set { _System._VelocityX = value; } }
        }
    }
}
