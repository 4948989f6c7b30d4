// Replacement of the Skill framework's ISavable: an object that saves itself to and loads itself from
// the XML and binary streams.
namespace Skill.Framework.IO
{
    public interface ISavable
    {
        void Save(XmlElement e, XmlSaveStream stream);
        void Save(BinarySaveStream stream);
        void Load(XmlElement e, XmlLoadStream stream);
        void Load(BinaryLoadStream stream);
    }
}
