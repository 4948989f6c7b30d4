// Replacement of the Skill framework's FadingImage: shows its Fading's Alpha as the alpha of a UI
// graphic (a full-screen cover image).
using UnityEngine;
using UnityEngine.UI;

namespace Skill.Framework
{
    public class FadingImage : MonoBehaviour
    {
        public Graphic Image;
        private Fading _Fading;

        public Fading Fading
        {
            get
            {
                if (_Fading == null) _Fading = GetComponent<Fading>();
                if (_Fading == null) _Fading = gameObject.AddComponent<Fading>();
                return _Fading;
            }
        }

        void Update()
        {
            if (Image == null) Image = GetComponent<Graphic>();
            if (Image == null) return;
            Color c = Image.color;
            c.a = Fading.Alpha;
            Image.color = c;
        }
    }
}
