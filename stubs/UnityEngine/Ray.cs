// Stand-in for Unity's UnityEngine.Ray: an origin and a unit direction.
namespace UnityEngine
{
    public struct Ray
    {
        Vector3 _Origin;
        Vector3 _Direction;

        public Ray(Vector3 origin, Vector3 direction) { _Origin = origin; _Direction = direction.normalized; }

        public Vector3 origin { get => _Origin; set => _Origin = value; }
        public Vector3 direction { get => _Direction; set => _Direction = value.normalized; }
        public Vector3 GetPoint(float distance) => _Origin + _Direction * distance;
    }
}
