// Replacement of the Skill framework's Loading: the base of the loading scene's screen; loads
// NextLevel asynchronously and reports Progress (0..1) through OnProgressChanged.
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Skill
{
    public class Loading : MonoBehaviour
    {
        private AsyncOperation _Operation;

        public float Progress { get; private set; }

        protected virtual string NextLevel { get { return Skill.Framework.LevelLoadManager.NextLevel; } }

        protected virtual void Awake() { }

        protected virtual void Start()
        {
            _Operation = SceneManager.LoadSceneAsync(NextLevel);
        }

        protected virtual void OnProgressChanged() { }

        void Update()
        {
            if (_Operation == null) return;
            float progress = _Operation.isDone ? 1 : Mathf.Clamp01(_Operation.progress);
            if (progress == Progress) return;
            Progress = progress;
            OnProgressChanged();
        }
    }
}
