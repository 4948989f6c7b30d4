// Stand-in for the framework's Skill.Framework.AI.BehaviorParameterCollection: the parameters of one
// parent-to-child link, read by the child's handler by name.
namespace Skill.Framework.AI
{
    public class BehaviorParameterCollection
    {
        internal static readonly BehaviorParameterCollection Empty = new BehaviorParameterCollection();

        private BehaviorParameter[] _Parameters;

        public BehaviorParameterCollection(params BehaviorParameter[] parameters)
        {
            _Parameters = parameters ?? new BehaviorParameter[0];
        }

        // Missing names answer null.
        public object this[string name]
        {
            get
            {
                foreach (var p in _Parameters)
                {
                    if (p.Name == name)
                    {
                        return p.Value;
                    }
                }
                return null;
            }
        }

        // From name/value pairs: "MinTime", 2.0f, "MaxTime", 4.0f.
        internal static BehaviorParameterCollection FromPairs(object[] pairs)
        {
            if (pairs == null || pairs.Length == 0)
            {
                return Empty;
            }
            var list = new BehaviorParameter[pairs.Length / 2];
            for (int i = 0; i < list.Length; i++)
            {
                list[i] = new BehaviorParameter((string)pairs[i * 2], pairs[i * 2 + 1]);
            }
            return new BehaviorParameterCollection(list);
        }
    }
}
