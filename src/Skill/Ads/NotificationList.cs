/*
 * Holds the notification inbox in memory with change tracking and writes or reads it through the
 * framework's XML and binary save streams. NotificationList owns an array of Notification objects,
 * and each Notification owns an optional TagList and a DateTime value. Every setter raises a
 * private dirty flag only on a real change, and each IsDirty getter also asks its children, so an
 * edit anywhere in the tree makes the list report dirty. Each Load ends with SetAsClean, which
 * clears the flags through the whole tree, so freshly loaded data reports clean until the next
 * edit. The binary Save and Load methods must write and read fields in the same order.
 */
using System;

using Skill.Framework.IO;

namespace Skill.Ads
{
    /// <summary>
    /// Root of the tree: one array of notifications, plus a flag that records only when that array
    /// reference is replaced.
    /// </summary>
    [System.Serializable]
    public class NotificationList : ISavable
    {
        /// <summary>
        /// One inbox entry. Its scalar fields are tracked by _IsDirty, while Tags and Date track
        /// their own changes and IsDirty folds those in.
        /// </summary>
        [System.Serializable]
        public class Notification : ISavable
        {
            bool _IsDirty;

            int _Id;
            string _BundleIdentifier;
            string _Title;
            string _Text;
            int _LinkType;
            string _Link;
            string _ImageUrl;
            bool _ForceShow;
            /// <summary>
            /// May be null, and Notification.IsDirty and SetAsClean check for that before using it.
            /// The manager shows a notification with no tags, or with an empty tag array, to every
            /// user.
            /// </summary>
            TagList _Tags;
            string _ImageName;
            bool _Read;
            /// <summary>
            /// A value-type field, so SetAsClean on it changes the stored value in place rather
            /// than a copy.
            /// </summary>
            DateTime _Date;


            public Notification()
            {
            }

            /// <summary>
            /// True when a setter changed this notification, or when the tag list or date reports
            /// its own change. For example, assigning a new Title makes it true, and so does giving
            /// the current TagList a different Tags array.
            /// </summary>
            public bool IsDirty
            {
                get
                {
                    if (this._IsDirty)
                        return this._IsDirty;
                    if (this._Tags != null && this._Tags.IsDirty)
                        return true;
                    if (this._Date.IsDirty)
                        return true;
                    return this._IsDirty;
                }
            }

            public int Id 
            {
                get
                {
                    return this._Id;
                }
                set
                {
                    // The write and the dirty mark happen only on a real change, so assigning the
                    // same Id leaves the notification clean. The other setters follow the same
                    // rule, except Date.
                    if (this._Id != value)
                    {
                        this._Id = value;
                        this._IsDirty = true;
                    }
                }
            }
            public string BundleIdentifier 
            {
                get
                {
                    return this._BundleIdentifier;
                }
                set
                {
                    // String != compares contents, so assigning an equal string built elsewhere
                    // does not mark the notification dirty.
                    if (this._BundleIdentifier != value)
                    {
                        this._BundleIdentifier = value;
                        this._IsDirty = true;
                    }
                }
            }
            public string Title 
            {
                get
                {
                    return this._Title;
                }
                set
                {
                    if (this._Title != value)
                    {
                        this._Title = value;
                        this._IsDirty = true;
                    }
                }
            }
            public string Text 
            {
                get
                {
                    return this._Text;
                }
                set
                {
                    if (this._Text != value)
                    {
                        this._Text = value;
                        this._IsDirty = true;
                    }
                }
            }
            public int LinkType 
            {
                get
                {
                    return this._LinkType;
                }
                set
                {
                    if (this._LinkType != value)
                    {
                        this._LinkType = value;
                        this._IsDirty = true;
                    }
                }
            }
            public string Link 
            {
                get
                {
                    return this._Link;
                }
                set
                {
                    if (this._Link != value)
                    {
                        this._Link = value;
                        this._IsDirty = true;
                    }
                }
            }
            public string ImageUrl 
            {
                get
                {
                    return this._ImageUrl;
                }
                set
                {
                    if (this._ImageUrl != value)
                    {
                        this._ImageUrl = value;
                        this._IsDirty = true;
                    }
                }
            }
            public bool ForceShow 
            {
                get
                {
                    return this._ForceShow;
                }
                set
                {
                    if (this._ForceShow != value)
                    {
                        this._ForceShow = value;
                        this._IsDirty = true;
                    }
                }
            }
            public TagList Tags 
            {
                get
                {
                    return this._Tags;
                }
                set
                {
                    // TagList is compared by reference. Assigning a different TagList with equal
                    // tags still marks dirty, while edits inside the current TagList are seen
                    // through its own flag instead.
                    if (this._Tags != value)
                    {
                        this._Tags = value;
                        this._IsDirty = true;
                    }
                }
            }
            public string ImageName 
            {
                get
                {
                    return this._ImageName;
                }
                set
                {
                    if (this._ImageName != value)
                    {
                        this._ImageName = value;
                        this._IsDirty = true;
                    }
                }
            }
            /// <summary>
            /// The manager carries this flag across server refreshes by copying it onto the
            /// downloaded notification that has the same Id.
            /// </summary>
            public bool Read 
            {
                get
                {
                    return this._Read;
                }
                set
                {
                    if (this._Read != value)
                    {
                        this._Read = value;
                        this._IsDirty = true;
                    }
                }
            }
            /// <summary>
            /// Returns a copy of the struct, so setting Year or another part on the returned value
            /// changes nothing here. Assign a whole DateTime back through this setter to record a
            /// change.
            /// </summary>
            public DateTime Date 
            {
                get
                {
                    return this._Date;
                }
                set
                {
                    // There is no equality check here, so any assignment marks the notification
                    // dirty, even an identical date.
                    this._Date = value;
                    this._IsDirty = true;
                }
            }
            /// <summary>
            /// Clears this notification and its children, so IsDirty returns false until the next
            /// change. Load calls it so that reading data is not counted as an edit.
            /// </summary>
            public void SetAsClean()
            {
                this._IsDirty = false;
                if (this._Tags != null)
                {
                    this._Tags.SetAsClean();
                }
                // Works on the field itself, which is why the flag inside the stored date is
                // really cleared.
                this._Date.SetAsClean();
            }

            /// <summary>
            /// Factory passed to ReadSavableArray, so the load stream can create each element
            /// before it is read.
            /// </summary>
            public static Notification CreateNotification()
            {
                return new Notification();
            }

            /// <summary>
            /// Appends one child element per field under e, in a fixed order. The XML Load matches
            /// elements by name, so the element order does not matter when reading back.
            /// </summary>
            public void Save(XmlElement e, XmlSaveStream stream)
            {
                XmlElement i0 = stream.Create("Id", this._Id);
                e.AppendChild(i0);
                XmlElement i1 = stream.Create("BundleIdentifier", this._BundleIdentifier);
                e.AppendChild(i1);
                XmlElement i2 = stream.Create("Title", this._Title);
                e.AppendChild(i2);
                XmlElement i3 = stream.Create("Text", this._Text);
                e.AppendChild(i3);
                XmlElement i4 = stream.Create("LinkType", this._LinkType);
                e.AppendChild(i4);
                XmlElement i5 = stream.Create("Link", this._Link);
                e.AppendChild(i5);
                XmlElement i6 = stream.Create("ImageUrl", this._ImageUrl);
                e.AppendChild(i6);
                XmlElement i7 = stream.Create("ForceShow", this._ForceShow);
                e.AppendChild(i7);
                XmlElement i8 = stream.Create("Tags", this._Tags);
                e.AppendChild(i8);
                XmlElement i9 = stream.Create("ImageName", this._ImageName);
                e.AppendChild(i9);
                XmlElement i10 = stream.Create("Read", this._Read);
                e.AppendChild(i10);
                XmlElement i11 = stream.Create("Date", this._Date);
                e.AppendChild(i11);

            }
            /// <summary>
            /// The binary layout is positional with no field names. The order of writes here must
            /// stay identical to the reads in Load(BinaryLoadStream), and adding a field changes
            /// the format of existing data.
            /// </summary>
            public void Save(BinarySaveStream stream)
            {
                stream.Write(this._Id);
                stream.Write(this._BundleIdentifier);
                stream.Write(this._Title);
                stream.Write(this._Text);
                stream.Write(this._LinkType);
                stream.Write(this._Link);
                stream.Write(this._ImageUrl);
                stream.Write(this._ForceShow);
                stream.Write(this._Tags);
                stream.Write(this._ImageName);
                stream.Write(this._Read);
                stream.Write(this._Date);

            }
            /// <summary>
            /// Walks the child elements of e and fills fields by element name. Unknown names are
            /// skipped, and a field with no matching element keeps its current value, so data
            /// without an ImageName element leaves ImageName unchanged.
            /// </summary>
            public void Load(XmlElement e, XmlLoadStream stream)
            {
                for (XmlElement ie = e.FirstChild as XmlElement; ie != null; ie = e.GetNextSibling(ie) as XmlElement)
                {
                    switch (ie.Name)
                    {
                        case "Id":
                            this._Id = stream.ReadInt(ie);
                            break;
                        case "BundleIdentifier":
                            this._BundleIdentifier = stream.ReadString(ie);
                            break;
                        case "Title":
                            this._Title = stream.ReadString(ie);
                            break;
                        case "Text":
                            this._Text = stream.ReadString(ie);
                            break;
                        case "LinkType":
                            this._LinkType = stream.ReadInt(ie);
                            break;
                        case "Link":
                            this._Link = stream.ReadString(ie);
                            break;
                        case "ImageUrl":
                            this._ImageUrl = stream.ReadString(ie);
                            break;
                        case "ForceShow":
                            this._ForceShow = stream.ReadBoolean(ie);
                            break;
                        case "Tags":
                            // Builds the TagList through its factory, so the existing TagList is
                            // replaced rather than updated.
                            this._Tags = stream.ReadSavable(ie, TagList.CreateTagList);
                            break;
                        case "ImageName":
                            this._ImageName = stream.ReadString(ie);
                            break;
                        case "Read":
                            this._Read = stream.ReadBoolean(ie);
                            break;
                        case "Date":
                            this._Date = stream.ReadSavable(ie, DateTime.CreateDateTime);
                            break;
                    }
                }
                // The assignments above bypass the setters, and this call also clears the Tags and
                // Date just read, so the loaded notification reports clean.
                this.SetAsClean();
            }
            /// <summary>
            /// Reads exactly the sequence written by Save(BinarySaveStream); a stream written in
            /// another order puts values into the wrong fields.
            /// </summary>
            public void Load(BinaryLoadStream stream)
            {
                this._Id = stream.ReadInt();
                this._BundleIdentifier = stream.ReadString();
                this._Title = stream.ReadString();
                this._Text = stream.ReadString();
                this._LinkType = stream.ReadInt();
                this._Link = stream.ReadString();
                this._ImageUrl = stream.ReadString();
                this._ForceShow = stream.ReadBoolean();
                this._Tags = stream.ReadSavable(TagList.CreateTagList);
                this._ImageName = stream.ReadString();
                this._Read = stream.ReadBoolean();
                this._Date = stream.ReadSavable(DateTime.CreateDateTime);
                this.SetAsClean();
            }
        }

        /// <summary>
        /// A date and time held as six plain ints with no range checks, so a month of 13 or a day
        /// of 0 is stored as given. Being a struct, it is copied on every assignment, and each copy
        /// has its own dirty flag.
        /// </summary>
        public struct DateTime : ISavable
        {
            bool _IsDirty;

            int _Year;
            int _Month;
            int _Day;
            int _Hour;
            int _Minute;
            int _Second;

            /// <summary>
            /// Covers only this struct's own six fields.
            /// </summary>
            public bool IsDirty 
            {
                get
                {
                    return this._IsDirty;
                }
            }

            public int Year 
            {
                get
                {
                    return this._Year;
                }
                set
                {
                    if (this._Year != value)
                    {
                        this._Year = value;
                        this._IsDirty = true;
                    }
                }
            }
            public int Month 
            {
                get
                {
                    return this._Month;
                }
                set
                {
                    if (this._Month != value)
                    {
                        this._Month = value;
                        this._IsDirty = true;
                    }
                }
            }
            public int Day 
            {
                get
                {
                    return this._Day;
                }
                set
                {
                    if (this._Day != value)
                    {
                        this._Day = value;
                        this._IsDirty = true;
                    }
                }
            }
            public int Hour 
            {
                get
                {
                    return this._Hour;
                }
                set
                {
                    if (this._Hour != value)
                    {
                        this._Hour = value;
                        this._IsDirty = true;
                    }
                }
            }
            public int Minute 
            {
                get
                {
                    return this._Minute;
                }
                set
                {
                    if (this._Minute != value)
                    {
                        this._Minute = value;
                        this._IsDirty = true;
                    }
                }
            }
            public int Second 
            {
                get
                {
                    return this._Second;
                }
                set
                {
                    if (this._Second != value)
                    {
                        this._Second = value;
                        this._IsDirty = true;
                    }
                }
            }
            public void SetAsClean()
            {
                this._IsDirty = false;
            }

            /// <summary>
            /// Returns the all-default value with every part at zero. The manager's conversion to
            /// System.DateTime throws for such a value.
            /// </summary>
            public static DateTime CreateDateTime()
            {
                return new DateTime();
            }

            /// <summary>
            /// Writes the six parts as named child elements, which the XML Load matches by name.
            /// </summary>
            public void Save(XmlElement e, XmlSaveStream stream)
            {
                XmlElement i0 = stream.Create("Year", this._Year);
                e.AppendChild(i0);
                XmlElement i1 = stream.Create("Month", this._Month);
                e.AppendChild(i1);
                XmlElement i2 = stream.Create("Day", this._Day);
                e.AppendChild(i2);
                XmlElement i3 = stream.Create("Hour", this._Hour);
                e.AppendChild(i3);
                XmlElement i4 = stream.Create("Minute", this._Minute);
                e.AppendChild(i4);
                XmlElement i5 = stream.Create("Second", this._Second);
                e.AppendChild(i5);

            }
            /// <summary>
            /// Six ints in a fixed order, which Load(BinaryLoadStream) must read back in the same
            /// order.
            /// </summary>
            public void Save(BinarySaveStream stream)
            {
                stream.Write(this._Year);
                stream.Write(this._Month);
                stream.Write(this._Day);
                stream.Write(this._Hour);
                stream.Write(this._Minute);
                stream.Write(this._Second);

            }
            /// <summary>
            /// Parts with no matching element keep their current values; on a value from
            /// CreateDateTime they stay zero.
            /// </summary>
            public void Load(XmlElement e, XmlLoadStream stream)
            {
                for (XmlElement ie = e.FirstChild as XmlElement; ie != null; ie = e.GetNextSibling(ie) as XmlElement)
                {
                    switch (ie.Name)
                    {
                        case "Year":
                            this._Year = stream.ReadInt(ie);
                            break;
                        case "Month":
                            this._Month = stream.ReadInt(ie);
                            break;
                        case "Day":
                            this._Day = stream.ReadInt(ie);
                            break;
                        case "Hour":
                            this._Hour = stream.ReadInt(ie);
                            break;
                        case "Minute":
                            this._Minute = stream.ReadInt(ie);
                            break;
                        case "Second":
                            this._Second = stream.ReadInt(ie);
                            break;
                    }
                }
                this.SetAsClean();
            }
            public void Load(BinaryLoadStream stream)
            {
                this._Year = stream.ReadInt();
                this._Month = stream.ReadInt();
                this._Day = stream.ReadInt();
                this._Hour = stream.ReadInt();
                this._Minute = stream.ReadInt();
                this._Second = stream.ReadInt();
                this.SetAsClean();
            }
        }

        /// <summary>
        /// Wraps a string array so it can be saved as one element and tracked for changes. The
        /// manager also stores the user's own tags with this type.
        /// </summary>
        [System.Serializable]
        public class TagList : ISavable
        {
            bool _IsDirty;

            string[] _Tags;

            public bool IsDirty 
            {
                get
                {
                    return this._IsDirty;
                }
            }

            /// <summary>
            /// Compared by reference, so changing an element of the current array in place is not
            /// recorded. Assign a different array to mark the list dirty.
            /// </summary>
            public string[] Tags 
            {
                get
                {
                    return this._Tags;
                }
                set
                {
                    if (this._Tags != value)
                    {
                        this._Tags = value;
                        this._IsDirty = true;
                    }
                }
            }
            public void SetAsClean()
            {
                this._IsDirty = false;
            }

            public static TagList CreateTagList()
            {
                return new TagList();
            }

            /// <summary>
            /// Writes the whole array under one element named Tags, which Load reads back as a
            /// string array.
            /// </summary>
            public void Save(XmlElement e, XmlSaveStream stream)
            {
                XmlElement i0 = stream.Create("Tags", this._Tags);
                e.AppendChild(i0);

            }
            public void Save(BinarySaveStream stream)
            {
                stream.Write(this._Tags);

            }
            public void Load(XmlElement e, XmlLoadStream stream)
            {
                for (XmlElement ie = e.FirstChild as XmlElement; ie != null; ie = e.GetNextSibling(ie) as XmlElement)
                {
                    switch (ie.Name)
                    {
                        case "Tags":
                            this._Tags = stream.ReadStringArray(ie);
                            break;
                    }
                }
                this.SetAsClean();
            }
            public void Load(BinaryLoadStream stream)
            {
                this._Tags = stream.ReadStringArray();
                this.SetAsClean();
            }
        }


        /// <summary>
        /// Records only replacement of the array; changes inside notifications are found by the
        /// loop in IsDirty.
        /// </summary>
        bool _IsDirty;
        /// <summary>
        /// May be null, and its entries may be null; IsDirty and SetAsClean skip null entries.
        /// </summary>
        Notification[] _Notifications;

        public NotificationList()
        {
        }

        /// <summary>
        /// Returns on the first dirty notification. For example, with three notifications where
        /// only the second had Read changed, the loop stops at index 1 and returns true.
        /// </summary>
        public bool IsDirty 
        {
            get
            {
                if (this._IsDirty)
                    return this._IsDirty;
                
                if (this._Notifications != null)
                {
                    for (int i0 = 0; i0 < this._Notifications.Length; i0++)
                    {
                        if (this._Notifications[i0] != null && this._Notifications[i0].IsDirty)
                            return true;
                    }
                }
                return this._IsDirty;
            }
        }

        public Notification[] Notifications 
        {
            get
            {
                return this._Notifications;
            }
            set
            {
                // Reference comparison: a new array always marks the list dirty, even with the
                // same contents. Putting a different element into the current array is seen only
                // if that notification is itself dirty.
                if (this._Notifications != value)
                {
                    this._Notifications = value;
                    this._IsDirty = true;
                }
            }
        }
        /// <summary>
        /// Clears the list flag and every non-null notification, and each notification in turn
        /// clears its tags and date.
        /// </summary>
        public void SetAsClean()
        {
            this._IsDirty = false;
            if (this._Notifications != null)
            {
                for (int i0 = 0; i0 < this._Notifications.Length; i0++)
                {
                    if (this._Notifications[i0] != null)
                    {
                        this._Notifications[i0].SetAsClean();
                    }
                }
            }
        }

        public static NotificationList CreateNotificationList()
        {
            return new NotificationList();
        }

        /// <summary>
        /// The whole array goes out as one element named Notifications, which the XML Load looks
        /// for by that name.
        /// </summary>
        public void Save(XmlElement e, XmlSaveStream stream)
        {
            XmlElement i0 = stream.Create("Notifications", this._Notifications);
            e.AppendChild(i0);

        }
        public void Save(BinarySaveStream stream)
        {
            stream.Write(this._Notifications);

        }
        /// <summary>
        /// Only the Notifications element is read. Each entry is built with
        /// Notification.CreateNotification, and the tree is then marked clean.
        /// </summary>
        public void Load(XmlElement e, XmlLoadStream stream)
        {
            for (XmlElement ie = e.FirstChild as XmlElement; ie != null; ie = e.GetNextSibling(ie) as XmlElement)
            {
                switch (ie.Name)
                {
                    case "Notifications":
                        this._Notifications = stream.ReadSavableArray(ie, Notification.CreateNotification);
                        break;
                }
            }
            this.SetAsClean();
        }
        /// <summary>
        /// Mirrors Save(BinarySaveStream), which writes nothing but the array.
        /// </summary>
        public void Load(BinaryLoadStream stream)
        {
            this._Notifications = stream.ReadSavableArray(Notification.CreateNotification);
            this.SetAsClean();
        }
    }
}
