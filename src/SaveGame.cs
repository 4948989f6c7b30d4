/*
 * Holds the persistent game state as a tree of savable objects: a SaveGame owns an array of
 * Profile objects and a selected index, and each Profile owns scalar progress values, int and bool
 * arrays, Character entries and several upgrade structs. Every type writes itself to XML or to a
 * binary stream and reads itself back, with SaveGame passing its profiles to the stream and each
 * Profile passing its nested structs the same way. Setters raise a per-object dirty flag only when
 * the value changes, IsDirty also polls children, and SetAsClean clears flags down the tree. Each
 * Load ends with SetAsClean, so freshly read data counts as unchanged.
 */
using System;
using Skill.Framework;
using Skill.Framework.IO;

using UnityEngine;

/// <summary>
/// Root of the save tree; it owns the profile array and the index of the chosen profile, and
/// reports change when either it or any profile changed.
/// </summary>
[Serializable]
public class SaveGame : ISavable
{
	#region WhiteMagic
	#pragma warning disable

	/// <summary>
	/// Own change flag, raised by the two setters and cleared by SetAsClean; the IsDirty property
	/// combines it with the profiles' flags.
	/// </summary>
	bool _IsDirty;
    Profile[] _Profiles;
    /// <summary>
    /// Plain int defaulting to 0; nothing here checks it against the length of _Profiles, so it may
    /// point past the array or into a null entry.
    /// </summary>
    int _SelectedProfile;
	
	#pragma warning restore
	#endregion WhiteMagic
	
	#region Properties

	/// <summary>
	/// Answers true when the own flag is set or when any non-null profile reports dirty; a null
	/// array and null entries are skipped. Example: profiles [clean, null, dirty] return true when
	/// the loop reaches index 2.
	/// </summary>
	public bool IsDirty
	{
		get
		{
			if ( _IsDirty ) return _IsDirty;
            if ( _Profiles != null )
            {
                for ( int i = 0; i < _Profiles.Length; i++ ) if ( _Profiles[i] != null && _Profiles[i].IsDirty ) return true;
            }
			// Only reached when the own flag is false, so this yields false.
			return _IsDirty ;
		}
	}

	public Profile[] Profiles
	{
		get{ return _Profiles; }
		// Compares by reference: assigning the same array instance does nothing, and editing
		// profiles inside the array leaves this flag alone; those edits surface through each
		// profile's own IsDirty instead.
		set
        {
			if ( _Profiles != value  )
            {
				_Profiles = value ;
				_IsDirty = true;
			}
		}
	}

	public int SelectedProfile
	{
		get{ return _SelectedProfile; }
		set
        {
			// Setting 2 while the value is already 2 leaves the flag as it was; any other value
			// marks the save dirty.
			if ( _SelectedProfile != value  )
            {
				_SelectedProfile = value ;
				_IsDirty = true;
			}
		}
	}

	#endregion Properties
	
    /// <summary>
    /// Clears the own flag and cascades to every non-null profile, which in turn clears its
    /// characters, save time and upgrades, so IsDirty reads false until the next change.
    /// </summary>
    public void SetAsClean()
    {
		_IsDirty = false;

        if ( _Profiles != null )
        {
            for ( int i = 0; i < _Profiles.Length; i++ ) if ( _Profiles[i] != null ) _Profiles[i].SetAsClean();
        }
    }

	#region Creating

	/// <summary>
	/// Factory returning an empty save: null profile array, selected index 0 and a clean flag.
	/// </summary>
	public static SaveGame CreateSaveGame()
	{
		return new SaveGame();
	}

	#endregion Creating
	
	#region IO
	
    /// <summary>
    /// Appends one child element per field to e. The element names written here are the same
    /// strings Load switches on, so renaming one side alone makes that field silently skipped when
    /// loading.
    /// </summary>
    public void Save(XmlElement e, XmlSaveStream stream)
    {
        //Profiles
		XmlElement profiles  = stream.Create("Profiles", _Profiles  ); e.AppendChild(profiles);
		//SelectedProfile
		XmlElement selectedProfile  = stream.Create("SelectedProfile", _SelectedProfile  ); e.AppendChild(selectedProfile);

    }

	/// <summary>
	/// Writes the profile array and then the selected index; Load(BinaryLoadStream) reads them back
	/// in this order, so a new field must be added at the same position in both methods.
	/// </summary>
	public void Save(BinarySaveStream stream)
    {
        //Profiles
		stream.Write( _Profiles );
		//SelectedProfile
		stream.Write( _SelectedProfile );

    }

	/// <summary>
	/// Matches child elements by name, so their order in the file does not matter; unknown names
	/// are ignored and a missing element leaves its field at the current value.
	/// </summary>
	public void Load(XmlElement e, XmlLoadStream stream)
    {

		// Visits each child element of e in turn until none is left.
		for ( XmlElement c = e.FirstChild; c != null; c = e.GetNextSibling( c ) )
        {
			switch ( c.Name )
			{
		//Profiles
			case "Profiles":	_Profiles = stream.ReadSavableArray<Profile>( c, Profile.CreateProfile ) ; break; 
		//SelectedProfile
			case "SelectedProfile":	_SelectedProfile = stream.ReadInt( c ) ; break; 

			}
		}
		// Fields were assigned directly, bypassing the setters; clearing here also cascades into
		// the loaded profiles so a just-loaded save reports IsDirty as false.
		SetAsClean();
	}

    /// <summary>
    /// Reads strictly by position with no names to check against; Profile.CreateProfile is handed
    /// to the stream as the factory for the array's elements.
    /// </summary>
    public void Load(BinaryLoadStream stream)
    {
		//Profiles
		_Profiles = stream.ReadSavableArray<Profile>( Profile.CreateProfile ) ; 
		//SelectedProfile
		_SelectedProfile = stream.ReadInt( ) ; 
		// Same cascade as after the XML load, so both formats leave the tree clean.
		SetAsClean();
	}

	#endregion IO
	
	#region Subclasses
	
	/// <summary>
	/// Per-player progress record. Being a class, the SaveGame array holds references to it, so
	/// changes made through a reference are seen by SaveGame.IsDirty.
	/// </summary>
	[Serializable]
	public class Profile : ISavable
	{
		#region WhiteMagic
		#pragma warning disable

		/// <summary>
		/// Own change flag; nested structs keep separate flags that IsDirty polls.
		/// </summary>
		bool _IsDirty;
        /// <summary>
        /// Starts at -1 for a new profile. An XML file without a Version element keeps -1 after
        /// Load, while binary Load overwrites it every time.
        /// </summary>
        int _Version = -1;
        string _Id;
        /// <summary>
        /// SafeInt fields such as this one are converted to int for both save formats and cast back
        /// to SafeInt on load.
        /// </summary>
        SafeInt _Credits;
        SafeInt _Xp;
        SafeInt _Xp2;
        int[] _Selected;
        int[] _Bought;
        int[] _CompletedLevels;
        /// <summary>
        /// Array of structs, so its elements live inside the array and can be changed in place
        /// through an index.
        /// </summary>
        Character[] _Characters;
        bool[] _Utilities;
        string _LastSaveTime;
        SafeInt _BestKill;
        int[] _Missions;
        /// <summary>
        /// Struct fields like this and the upgrade fields below are stored inline in the profile,
        /// so calls made on the field itself, such as SetAsClean, change the stored value.
        /// </summary>
        Date _SaveTime;
        bool _AdDisable;
        GrenadeUpgrade _Grenade;
        MortarUpgrade _Mortar;
        ArmorUpgrade _Armor;
        BoosterUpgrade[] _Boosters;
        ChangeCharUpgrade _ChangeCharacter;
        bool _IsCommented;
        int[] _Rewards;
		
		#pragma warning restore
		#endregion WhiteMagic
		
		#region Properties

		/// <summary>
		/// Ors together the own flag, every character, the save time, the grenade, mortar and armor
		/// upgrades, every booster and the change-character upgrade. Characters and boosters are
		/// structs, so only the arrays, not their elements, need null checks.
		/// </summary>
		public bool IsDirty
		{
			get
			{
				if ( _IsDirty ) return _IsDirty;
                if ( _Characters != null )
                {
                    for ( int i = 0; i < _Characters.Length; i++ ) if ( _Characters[i].IsDirty ) return true;
                }
				if ( _SaveTime.IsDirty ) return true;
				if ( _Grenade.IsDirty ) return true;
				if ( _Mortar.IsDirty ) return true;
				if ( _Armor.IsDirty ) return true;
                if ( _Boosters != null )
                {
                    for ( int i = 0; i < _Boosters.Length; i++ ) if ( _Boosters[i].IsDirty ) return true;
                }
				if ( _ChangeCharacter.IsDirty ) return true;
				// Only reached when nothing above reported a change, so this yields false.
				return _IsDirty ;
			}
		}
        /// <summary>
        /// Save data version.
        /// </summary>
		public int Version
		{
			get{ return _Version; }
			// Equal assignments leave the flag unchanged, so re-setting Version to its current
			// value does not force a save.
			set
            {
				if ( _Version != value  )
                {
					_Version = value ;
					_IsDirty = true;
				}
			}
		}

        /// <summary>
        /// Profile id.
        /// </summary>
		public string Id
		{
			get{ return _Id; }
			set
            {
				if ( _Id != value  )
                {
					_Id = value ;
					_IsDirty = true;
				}
			}
		}

        /// <summary>
        /// Total credits earned by player.
        /// </summary>
		public SafeInt Credits
		{
			get{ return _Credits; }
			set
            {
				// Uses SafeInt's inequality, so assigning an equal value leaves the flag
				// untouched.
				if ( _Credits != value  )
                {
					_Credits = value ;
					_IsDirty = true;
				}
			}
		}

        /// <summary>
        /// Total xp earned by the player.
        /// </summary>
		public SafeInt Xp
		{
			get{ return _Xp; }
			set
            {
				if ( _Xp != value  )
                {
					_Xp = value ;
					_IsDirty = true;
				}
			}
		}

        /// <summary>
        /// Additional XP. Player xp is composed of Player.Xp(from pickups) + Campaign.Xp + Xp2
        /// This will be used to award xp after completing a campaign to the player.
        /// </summary>
		public SafeInt Xp2
		{
			get{ return _Xp2; }
			set
            {
				if ( _Xp2 != value  )
                {
					_Xp2 = value ;
					_IsDirty = true;
				}
			}
		}

        /// <summary>
        /// selected player equipments. PlayerEquipment.Type
        /// </summary>
		public int[] Selected
		{
			get{ return _Selected; }
			set
            {
				// Like the other array properties, only a different array instance marks the
				// profile dirty; writing Selected[0] = 5 in place changes the data without raising
				// any flag, so IsDirty cannot see it.
				if ( _Selected != value  )
                {
					_Selected = value ;
					_IsDirty = true;
				}
			}
		}

        /// <summary>
        /// Bought player equipments. PlayerEquipment.Type
        /// </summary>
		public int[] Bought
		{
			get{ return _Bought; }
			set
            {
				if ( _Bought != value  )
                {
					_Bought = value ;
					_IsDirty = true;
				}
			}
		}

        /// <summary>
        /// Level of completed campaigns. Campaign.LevelIndex
        /// </summary>
		public int[] CompletedLevels
		{
			get{ return _CompletedLevels; }
			set
            {
				if ( _CompletedLevels != value  )
                {
					_CompletedLevels = value ;
					_IsDirty = true;
				}
			}
		}

		/// <summary>
		/// Because Character is a struct, Characters[i].Energy = 5 edits the element inside the
		/// array and raises that element's flag, which IsDirty picks up; copying an element to a
		/// local and editing the copy changes neither.
		/// </summary>
		public Character[] Characters
		{
			get{ return _Characters; }
			set
            {
				if ( _Characters != value  )
                {
					_Characters = value ;
					_IsDirty = true;
				}
			}
		}

		public bool[] Utilities
		{
			get{ return _Utilities; }
			set
            {
				if ( _Utilities != value  )
                {
					_Utilities = value ;
					_IsDirty = true;
				}
			}
		}

        /// <summary>
        /// Time of the last save.
        /// </summary>
		public string LastSaveTime
		{
			get{ return _LastSaveTime; }
			set
            {
				if ( _LastSaveTime != value  )
                {
					_LastSaveTime = value ;
					_IsDirty = true;
				}
			}
		}

        /// <summary>
        /// Best kill score.
        /// </summary>
		public SafeInt BestKill
		{
			get{ return _BestKill; }
			set
            {
				if ( _BestKill != value  )
                {
					_BestKill = value ;
					_IsDirty = true;
				}
			}
		}

		public int[] Missions
		{
			get{ return _Missions; }
			set
            {
				if ( _Missions != value  )
                {
					_Missions = value ;
					_IsDirty = true;
				}
			}
		}

		/// <summary>
		/// No equality check here, since Date is a struct with no comparison operator in this code,
		/// so every assignment marks the profile dirty even if the new value is identical.
		/// </summary>
		public Date SaveTime
		{
			get{ return _SaveTime; }
			set
            {
				_SaveTime = value;
				_IsDirty = true;
			}
		}

		public bool AdDisable
		{
			get{ return _AdDisable; }
			set
            {
				if ( _AdDisable != value  )
                {
					_AdDisable = value ;
					_IsDirty = true;
				}
			}
		}

		/// <summary>
		/// The getter returns a copy of the struct, and the language rejects assigning to a member
		/// of that copy directly; read it, change the local, then assign it back, which marks the
		/// profile dirty.
		/// </summary>
		public GrenadeUpgrade Grenade
		{
			get{ return _Grenade; }
			set
            {
				_Grenade = value;
				_IsDirty = true;
			}
		}

		/// <summary>
		/// Same copy-and-assign-back pattern as Grenade; the setter raises the flag on every
		/// assignment.
		/// </summary>
		public MortarUpgrade Mortar
		{
			get{ return _Mortar; }
			set
            {
				_Mortar = value;
				_IsDirty = true;
			}
		}

        /// <summary>
        /// Armor upgrade.
        /// </summary>
		public ArmorUpgrade Armor
		{
			// Same copy-and-assign-back pattern as Grenade; the setter raises the flag on every
			// assignment.
			get{ return _Armor; }
			set
            {
				_Armor = value;
				_IsDirty = true;
			}
		}

		/// <summary>
		/// Booster elements are structs, so Boosters[i].Level = 2 edits the array element in place
		/// and is detected through the element's own flag, while replacing the whole array is
		/// detected here by reference.
		/// </summary>
		public BoosterUpgrade[] Boosters
		{
			get{ return _Boosters; }
			set
            {
				if ( _Boosters != value  )
                {
					_Boosters = value ;
					_IsDirty = true;
				}
			}
		}

		/// <summary>
		/// Same copy-and-assign-back pattern as Grenade; the setter raises the flag on every
		/// assignment.
		/// </summary>
		public ChangeCharUpgrade ChangeCharacter
		{
			get{ return _ChangeCharacter; }
			set
            {
				_ChangeCharacter = value;
				_IsDirty = true;
			}
		}

		public bool IsCommented
		{
			get{ return _IsCommented; }
			set
            {
				if ( _IsCommented != value  )
                {
					_IsCommented = value ;
					_IsDirty = true;
				}
			}
		}

		public int[] Rewards
		{
			get{ return _Rewards; }
			set
            {
				if ( _Rewards != value  )
                {
					_Rewards = value ;
					_IsDirty = true;
				}
			}
		}

		#endregion Properties
		
        /// <summary>
        /// Clears the own flag and then each nested struct in place: characters and boosters
        /// through their array elements, the others through the fields, so the stored values change
        /// rather than copies. Without this cascade IsDirty would stay true after loading.
        /// </summary>
        public void SetAsClean()
        {
			_IsDirty = false;

            if ( _Characters != null )
            {
                for ( int i = 0; i < _Characters.Length; i++ ) _Characters[i].SetAsClean();
            }
			_SaveTime.SetAsClean();
			_Grenade.SetAsClean();
			_Mortar.SetAsClean();
			_Armor.SetAsClean();
            if ( _Boosters != null )
            {
                for ( int i = 0; i < _Boosters.Length; i++ ) _Boosters[i].SetAsClean();
            }
			_ChangeCharacter.SetAsClean();
    
        }

		#region Creating

		/// <summary>
		/// Factory the SaveGame loaders pass to the stream; a new profile has Version -1, null
		/// arrays and strings, false booleans and default structs.
		/// </summary>
		public static Profile CreateProfile()
		{
			return new Profile();
		}

		#endregion Creating
		
		#region IO
		
        /// <summary>
        /// Writes every field except the dirty flag as a named child of e, with SafeInt fields
        /// written as ints. Element names must stay identical to the case labels in
        /// Load(XmlElement, XmlLoadStream).
        /// </summary>
        public void Save(XmlElement e, XmlSaveStream stream)
        {
            //Version
			XmlElement version  = stream.Create("Version", _Version  ); e.AppendChild(version);
			//Id
			XmlElement id  = stream.Create("Id", _Id  ); e.AppendChild(id);
			//Credits
			XmlElement credits  = stream.Create("Credits", (int)_Credits  ); e.AppendChild(credits);
			//Xp
			XmlElement xp  = stream.Create("Xp", (int)_Xp  ); e.AppendChild(xp);
			//Xp2
			XmlElement xp2  = stream.Create("Xp2", (int)_Xp2  ); e.AppendChild(xp2);
			//Selected
			XmlElement selected  = stream.Create("Selected", _Selected  ); e.AppendChild(selected);
			//Bought
			XmlElement bought  = stream.Create("Bought", _Bought  ); e.AppendChild(bought);
			//CompletedLevels
			XmlElement completedLevels  = stream.Create("CompletedLevels", _CompletedLevels  ); e.AppendChild(completedLevels);
			//Characters
			XmlElement characters  = stream.Create("Characters", _Characters  ); e.AppendChild(characters);
			//Utilities
			XmlElement utilities  = stream.Create("Utilities", _Utilities  ); e.AppendChild(utilities);
			//LastSaveTime
			XmlElement lastSaveTime  = stream.Create("LastSaveTime", _LastSaveTime  ); e.AppendChild(lastSaveTime);
			//BestKill
			XmlElement bestKill  = stream.Create("BestKill", (int)_BestKill  ); e.AppendChild(bestKill);
			//Missions
			XmlElement missions  = stream.Create("Missions", _Missions  ); e.AppendChild(missions);
			//SaveTime
			XmlElement saveTime  = stream.Create("SaveTime", _SaveTime  ); e.AppendChild(saveTime);
			//AdDisable
			XmlElement adDisable  = stream.Create("AdDisable", _AdDisable  ); e.AppendChild(adDisable);
			//Grenade
			XmlElement grenade  = stream.Create("Grenade", _Grenade  ); e.AppendChild(grenade);
			//Mortar
			XmlElement mortar  = stream.Create("Mortar", _Mortar  ); e.AppendChild(mortar);
			//Armor
			XmlElement armor  = stream.Create("Armor", _Armor  ); e.AppendChild(armor);
			//Boosters
			XmlElement boosters  = stream.Create("Boosters", _Boosters  ); e.AppendChild(boosters);
			//ChangeCharacter
			XmlElement changeCharacter  = stream.Create("ChangeCharacter", _ChangeCharacter  ); e.AppendChild(changeCharacter);
			//IsCommented
			XmlElement isCommented  = stream.Create("IsCommented", _IsCommented  ); e.AppendChild(isCommented);
			//Rewards
			XmlElement rewards  = stream.Create("Rewards", _Rewards  ); e.AppendChild(rewards);

        }

		/// <summary>
		/// Writes the fields in a fixed sequence from Version to Rewards. The binary Load must read
		/// the same sequence; inserting an int after Id without a matching read would shift Credits
		/// and every later value by one slot.
		/// </summary>
		public void Save(BinarySaveStream stream)
        {
            //Version
			stream.Write( _Version );
			//Id
			stream.Write( _Id );
			//Credits
			stream.Write( (int)_Credits );
			//Xp
			stream.Write( (int)_Xp );
			//Xp2
			stream.Write( (int)_Xp2 );
			//Selected
			stream.Write( _Selected );
			//Bought
			stream.Write( _Bought );
			//CompletedLevels
			stream.Write( _CompletedLevels );
			//Characters
			stream.Write( _Characters );
			//Utilities
			stream.Write( _Utilities );
			//LastSaveTime
			stream.Write( _LastSaveTime );
			//BestKill
			stream.Write( (int)_BestKill );
			//Missions
			stream.Write( _Missions );
			//SaveTime
			stream.Write( _SaveTime );
			//AdDisable
			stream.Write( _AdDisable );
			//Grenade
			stream.Write( _Grenade );
			//Mortar
			stream.Write( _Mortar );
			//Armor
			stream.Write( _Armor );
			//Boosters
			stream.Write( _Boosters );
			//ChangeCharacter
			stream.Write( _ChangeCharacter );
			//IsCommented
			stream.Write( _IsCommented );
			//Rewards
			stream.Write( _Rewards );

        }

		/// <summary>
		/// Each recognized child overwrites one field; Credits, Xp, Xp2 and BestKill are read as
		/// ints and cast to SafeInt, and nested structs and arrays are rebuilt through their Create
		/// factories. Absent elements leave their fields as they were.
		/// </summary>
		public void Load(XmlElement e, XmlLoadStream stream)
        {

			// Visits each child element of e once, whatever order the file holds them in.
			for ( XmlElement c = e.FirstChild; c != null; c = e.GetNextSibling( c ) )
            {
				switch ( c.Name )
				{
			//Version
				case "Version":	_Version = stream.ReadInt( c ) ; break; 
			//Id
				case "Id":	_Id = stream.ReadString( c ) ; break; 
			//Credits
				case "Credits":	_Credits = (SafeInt)stream.ReadInt( c ) ; break; 
			//Xp
				case "Xp":	_Xp = (SafeInt)stream.ReadInt( c ) ; break; 
			//Xp2
				case "Xp2":	_Xp2 = (SafeInt)stream.ReadInt( c ) ; break; 
			//Selected
				case "Selected":	_Selected = stream.ReadIntArray( c ) ; break; 
			//Bought
				case "Bought":	_Bought = stream.ReadIntArray( c ) ; break; 
			//CompletedLevels
				case "CompletedLevels":	_CompletedLevels = stream.ReadIntArray( c ) ; break; 
			//Characters
				case "Characters":	_Characters = stream.ReadSavableArray<Character>( c, Character.CreateCharacter ) ; break; 
			//Utilities
				case "Utilities":	_Utilities = stream.ReadBooleanArray( c ) ; break; 
			//LastSaveTime
				case "LastSaveTime":	_LastSaveTime = stream.ReadString( c ) ; break; 
			//BestKill
				case "BestKill":	_BestKill = (SafeInt)stream.ReadInt( c ) ; break; 
			//Missions
				case "Missions":	_Missions = stream.ReadIntArray( c ) ; break; 
			//SaveTime
				case "SaveTime":	_SaveTime = stream.ReadSavable<Date>( c, Date.CreateDate ) ; break; 
			//AdDisable
				case "AdDisable":	_AdDisable = stream.ReadBoolean( c ) ; break; 
			//Grenade
				case "Grenade":	_Grenade = stream.ReadSavable<GrenadeUpgrade>( c, GrenadeUpgrade.CreateGrenadeUpgrade ) ; break; 
			//Mortar
				case "Mortar":	_Mortar = stream.ReadSavable<MortarUpgrade>( c, MortarUpgrade.CreateMortarUpgrade ) ; break; 
			//Armor
				case "Armor":	_Armor = stream.ReadSavable<ArmorUpgrade>( c, ArmorUpgrade.CreateArmorUpgrade ) ; break; 
			//Boosters
				case "Boosters":	_Boosters = stream.ReadSavableArray<BoosterUpgrade>( c, BoosterUpgrade.CreateBoosterUpgrade ) ; break; 
			//ChangeCharacter
				case "ChangeCharacter":	_ChangeCharacter = stream.ReadSavable<ChangeCharUpgrade>( c, ChangeCharUpgrade.CreateChangeCharUpgrade ) ; break; 
			//IsCommented
				case "IsCommented":	_IsCommented = stream.ReadBoolean( c ) ; break; 
			//Rewards
				case "Rewards":	_Rewards = stream.ReadIntArray( c ) ; break; 

				}
			}
			// Marks both the profile and every freshly loaded nested struct clean, since direct
			// field assignment skipped the setters.
			SetAsClean();
		}

        /// <summary>
        /// Positional counterpart of the binary Save; each read consumes the next value, so the
        /// read types and order must line up with the writes one for one.
        /// </summary>
        public void Load(BinaryLoadStream stream)
        {
			//Version
			_Version = stream.ReadInt( ) ; 
			//Id
			_Id = stream.ReadString( ) ; 
			//Credits
			_Credits = (SafeInt)stream.ReadInt( ) ; 
			//Xp
			_Xp = (SafeInt)stream.ReadInt( ) ; 
			//Xp2
			_Xp2 = (SafeInt)stream.ReadInt( ) ; 
			//Selected
			_Selected = stream.ReadIntArray( ) ; 
			//Bought
			_Bought = stream.ReadIntArray( ) ; 
			//CompletedLevels
			_CompletedLevels = stream.ReadIntArray( ) ; 
			//Characters
			_Characters = stream.ReadSavableArray<Character>( Character.CreateCharacter ) ; 
			//Utilities
			_Utilities = stream.ReadBooleanArray( ) ; 
			//LastSaveTime
			_LastSaveTime = stream.ReadString( ) ; 
			//BestKill
			_BestKill = (SafeInt)stream.ReadInt( ) ; 
			//Missions
			_Missions = stream.ReadIntArray( ) ; 
			//SaveTime
			_SaveTime = stream.ReadSavable<Date>( Date.CreateDate ) ; 
			//AdDisable
			_AdDisable = stream.ReadBoolean( ) ; 
			//Grenade
			_Grenade = stream.ReadSavable<GrenadeUpgrade>( GrenadeUpgrade.CreateGrenadeUpgrade ) ; 
			//Mortar
			_Mortar = stream.ReadSavable<MortarUpgrade>( MortarUpgrade.CreateMortarUpgrade ) ; 
			//Armor
			_Armor = stream.ReadSavable<ArmorUpgrade>( ArmorUpgrade.CreateArmorUpgrade ) ; 
			//Boosters
			_Boosters = stream.ReadSavableArray<BoosterUpgrade>( BoosterUpgrade.CreateBoosterUpgrade ) ; 
			//ChangeCharacter
			_ChangeCharacter = stream.ReadSavable<ChangeCharUpgrade>( ChangeCharUpgrade.CreateChangeCharUpgrade ) ; 
			//IsCommented
			_IsCommented = stream.ReadBoolean( ) ; 
			//Rewards
			_Rewards = stream.ReadIntArray( ) ; 
			// Same final cleanup as the XML load, so either format leaves IsDirty false.
			SetAsClean();
		}

		#endregion IO
		
	}
	/// <summary>
	/// Value type holding one character's weapon levels and energy. It tracks only its own flag,
	/// and because assignment copies it, the flag travels with each copy.
	/// </summary>
	public struct Character : ISavable
	{
		#region WhiteMagic
		#pragma warning disable

		/// <summary>
		/// Raised by any setter that changes a value; cleared by SetAsClean.
		/// </summary>
		bool _IsDirty;
        int _Id;
        int _WPPowerLevel;
        int _WPRateOfFireLevel;
        int _WPClipSizeLevel;
        int _EnergyLevel;
        int _Energy;
		
		#pragma warning restore
		#endregion WhiteMagic
		
		#region Properties

		public bool IsDirty
		{
			get
			{
				return _IsDirty;
			}
		}

		public int Id
		{
			get{ return _Id; }
			set
            {
				// Equal values leave the flag alone, as in every setter of this struct.
				if ( _Id != value  )
                {
					_Id = value ;
					_IsDirty = true;
				}
			}
		}

		public int WPPowerLevel
		{
			get{ return _WPPowerLevel; }
			set
            {
				if ( _WPPowerLevel != value  )
                {
					_WPPowerLevel = value ;
					_IsDirty = true;
				}
			}
		}

		public int WPRateOfFireLevel
		{
			get{ return _WPRateOfFireLevel; }
			set
            {
				if ( _WPRateOfFireLevel != value  )
                {
					_WPRateOfFireLevel = value ;
					_IsDirty = true;
				}
			}
		}

		public int WPClipSizeLevel
		{
			get{ return _WPClipSizeLevel; }
			set
            {
				if ( _WPClipSizeLevel != value  )
                {
					_WPClipSizeLevel = value ;
					_IsDirty = true;
				}
			}
		}

		public int EnergyLevel
		{
			get{ return _EnergyLevel; }
			set
            {
				if ( _EnergyLevel != value  )
                {
					_EnergyLevel = value ;
					_IsDirty = true;
				}
			}
		}

		public int Energy
		{
			get{ return _Energy; }
			set
            {
				if ( _Energy != value  )
                {
					_Energy = value ;
					_IsDirty = true;
				}
			}
		}


		#endregion Properties
		
        /// <summary>
        /// Called by Profile.SetAsClean on each array element and at the end of both Load methods
        /// here.
        /// </summary>
        public void SetAsClean()
        {
            _IsDirty = false;
        }

		#region Creating

		/// <summary>
		/// Factory passed to ReadSavableArray; returns all-zero values and a clean flag.
		/// </summary>
		public static Character CreateCharacter()
		{
			return new Character();
		}

		#endregion Creating
		
		#region IO
		
        /// <summary>
        /// Writes six named int children; the names must match the case labels in the XML Load.
        /// </summary>
        public void Save(XmlElement e, XmlSaveStream stream)
        {
            //Id
			XmlElement id  = stream.Create("Id", _Id  ); e.AppendChild(id);
			//WPPowerLevel
			XmlElement wpPowerLevel  = stream.Create("WPPowerLevel", _WPPowerLevel  ); e.AppendChild(wpPowerLevel);
			//WPRateOfFireLevel
			XmlElement wpRateOfFireLevel  = stream.Create("WPRateOfFireLevel", _WPRateOfFireLevel  ); e.AppendChild(wpRateOfFireLevel);
			//WPClipSizeLevel
			XmlElement wpClipSizeLevel  = stream.Create("WPClipSizeLevel", _WPClipSizeLevel  ); e.AppendChild(wpClipSizeLevel);
			//EnergyLevel
			XmlElement energyLevel  = stream.Create("EnergyLevel", _EnergyLevel  ); e.AppendChild(energyLevel);
			//Energy
			XmlElement energy  = stream.Create("Energy", _Energy  ); e.AppendChild(energy);

        }

		/// <summary>
		/// Writes six ints in the order Id, WPPowerLevel, WPRateOfFireLevel, WPClipSizeLevel,
		/// EnergyLevel, Energy. Swapping the last two reads in Load would put Energy into
		/// EnergyLevel.
		/// </summary>
		public void Save(BinarySaveStream stream)
        {
            //Id
			stream.Write( _Id );
			//WPPowerLevel
			stream.Write( _WPPowerLevel );
			//WPRateOfFireLevel
			stream.Write( _WPRateOfFireLevel );
			//WPClipSizeLevel
			stream.Write( _WPClipSizeLevel );
			//EnergyLevel
			stream.Write( _EnergyLevel );
			//Energy
			stream.Write( _Energy );

        }

		/// <summary>
		/// Name-matched read: missing children keep their current values and unknown ones are
		/// ignored.
		/// </summary>
		public void Load(XmlElement e, XmlLoadStream stream)
        {

			for ( XmlElement c = e.FirstChild; c != null; c = e.GetNextSibling( c ) )
            {
				switch ( c.Name )
				{
			//Id
				case "Id":	_Id = stream.ReadInt( c ) ; break; 
			//WPPowerLevel
				case "WPPowerLevel":	_WPPowerLevel = stream.ReadInt( c ) ; break; 
			//WPRateOfFireLevel
				case "WPRateOfFireLevel":	_WPRateOfFireLevel = stream.ReadInt( c ) ; break; 
			//WPClipSizeLevel
				case "WPClipSizeLevel":	_WPClipSizeLevel = stream.ReadInt( c ) ; break; 
			//EnergyLevel
				case "EnergyLevel":	_EnergyLevel = stream.ReadInt( c ) ; break; 
			//Energy
				case "Energy":	_Energy = stream.ReadInt( c ) ; break; 

				}
			}
			SetAsClean();
		}

        /// <summary>
        /// Reads the six ints back in exactly the order Save wrote them.
        /// </summary>
        public void Load(BinaryLoadStream stream)
        {
			//Id
			_Id = stream.ReadInt( ) ; 
			//WPPowerLevel
			_WPPowerLevel = stream.ReadInt( ) ; 
			//WPRateOfFireLevel
			_WPRateOfFireLevel = stream.ReadInt( ) ; 
			//WPClipSizeLevel
			_WPClipSizeLevel = stream.ReadInt( ) ; 
			//EnergyLevel
			_EnergyLevel = stream.ReadInt( ) ; 
			//Energy
			_Energy = stream.ReadInt( ) ; 
			SetAsClean();
		}

		#endregion IO
		
	}
	/// <summary>
	/// Value type recording a timestamp split into six parts. No ranges are enforced, so any int is
	/// accepted for month, hour and the rest. Year through Hour are SafeInt and Minute and Second
	/// plain ints, but both save formats carry all six as ints.
	/// </summary>
	public struct Date : ISavable
	{
		#region WhiteMagic
		#pragma warning disable

		bool _IsDirty;
        SafeInt _Year;
        SafeInt _Month;
        SafeInt _Day;
        SafeInt _Hour;
        int _Minute;
        int _Second;
		
		#pragma warning restore
		#endregion WhiteMagic
		
		#region Properties

		public bool IsDirty
		{
			get
			{
				return _IsDirty;
			}
		}

		public SafeInt Year
		{
			get{ return _Year; }
			set
            {
				// Relies on SafeInt's inequality; an equal year leaves the flag unchanged.
				if ( _Year != value  )
                {
					_Year = value ;
					_IsDirty = true;
				}
			}
		}

		public SafeInt Month
		{
			get{ return _Month; }
			set
            {
				if ( _Month != value  )
                {
					_Month = value ;
					_IsDirty = true;
				}
			}
		}

		public SafeInt Day
		{
			get{ return _Day; }
			set
            {
				if ( _Day != value  )
                {
					_Day = value ;
					_IsDirty = true;
				}
			}
		}

		public SafeInt Hour
		{
			get{ return _Hour; }
			set
            {
				if ( _Hour != value  )
                {
					_Hour = value ;
					_IsDirty = true;
				}
			}
		}

		public int Minute
		{
			get{ return _Minute; }
			set
            {
				if ( _Minute != value  )
                {
					_Minute = value ;
					_IsDirty = true;
				}
			}
		}

		public int Second
		{
			get{ return _Second; }
			set
            {
				if ( _Second != value  )
                {
					_Second = value ;
					_IsDirty = true;
				}
			}
		}


		#endregion Properties
		
        /// <summary>
        /// Called by Profile.SetAsClean on the stored field and at the end of both Load methods.
        /// </summary>
        public void SetAsClean()
        {
            _IsDirty = false;
        }

		#region Creating

		/// <summary>
		/// Factory passed to ReadSavable for the profile's SaveTime; all six parts start at their
		/// defaults.
		/// </summary>
		public static Date CreateDate()
		{
			return new Date();
		}

		#endregion Creating
		
		#region IO
		
        /// <summary>
        /// SafeInt parts are cast to int before writing, so the file holds six plain integers.
        /// </summary>
        public void Save(XmlElement e, XmlSaveStream stream)
        {
            //Year
			XmlElement year  = stream.Create("Year", (int)_Year  ); e.AppendChild(year);
			//Month
			XmlElement month  = stream.Create("Month", (int)_Month  ); e.AppendChild(month);
			//Day
			XmlElement day  = stream.Create("Day", (int)_Day  ); e.AppendChild(day);
			//Hour
			XmlElement hour  = stream.Create("Hour", (int)_Hour  ); e.AppendChild(hour);
			//Minute
			XmlElement minute  = stream.Create("Minute", _Minute  ); e.AppendChild(minute);
			//Second
			XmlElement second  = stream.Create("Second", _Second  ); e.AppendChild(second);

        }

		/// <summary>
		/// Binary layout is six ints from Year down to Second, read back in the same order.
		/// </summary>
		public void Save(BinarySaveStream stream)
        {
            //Year
			stream.Write( (int)_Year );
			//Month
			stream.Write( (int)_Month );
			//Day
			stream.Write( (int)_Day );
			//Hour
			stream.Write( (int)_Hour );
			//Minute
			stream.Write( _Minute );
			//Second
			stream.Write( _Second );

        }

		/// <summary>
		/// Casts the four SafeInt parts back from int; a missing element keeps its field's current
		/// value.
		/// </summary>
		public void Load(XmlElement e, XmlLoadStream stream)
        {

			for ( XmlElement c = e.FirstChild; c != null; c = e.GetNextSibling( c ) )
            {
				switch ( c.Name )
				{
			//Year
				case "Year":	_Year = (SafeInt)stream.ReadInt( c ) ; break; 
			//Month
				case "Month":	_Month = (SafeInt)stream.ReadInt( c ) ; break; 
			//Day
				case "Day":	_Day = (SafeInt)stream.ReadInt( c ) ; break; 
			//Hour
				case "Hour":	_Hour = (SafeInt)stream.ReadInt( c ) ; break; 
			//Minute
				case "Minute":	_Minute = stream.ReadInt( c ) ; break; 
			//Second
				case "Second":	_Second = stream.ReadInt( c ) ; break; 

				}
			}
			SetAsClean();
		}

        /// <summary>
        /// Positional read matching the binary Save order.
        /// </summary>
        public void Load(BinaryLoadStream stream)
        {
			//Year
			_Year = (SafeInt)stream.ReadInt( ) ; 
			//Month
			_Month = (SafeInt)stream.ReadInt( ) ; 
			//Day
			_Day = (SafeInt)stream.ReadInt( ) ; 
			//Hour
			_Hour = (SafeInt)stream.ReadInt( ) ; 
			//Minute
			_Minute = stream.ReadInt( ) ; 
			//Second
			_Second = stream.ReadInt( ) ; 
			SetAsClean();
		}

		#endregion IO
		
	}
	/// <summary>
	/// Purchase state and two levels for the grenade. Profile stores one inline, polls its flag in
	/// IsDirty and clears it in SetAsClean.
	/// </summary>
	public struct GrenadeUpgrade : ISavable
	{
		#region WhiteMagic
		#pragma warning disable

		bool _IsDirty;
        bool _Bought;
        int _PowerLevel;
        int _RechargeLevel;
		
		#pragma warning restore
		#endregion WhiteMagic
		
		#region Properties

		public bool IsDirty
		{
			get
			{
				return _IsDirty;
			}
		}

		public bool Bought
		{
			get{ return _Bought; }
			set
            {
				// Flag is raised only when the purchase state actually flips.
				if ( _Bought != value  )
                {
					_Bought = value ;
					_IsDirty = true;
				}
			}
		}

		public int PowerLevel
		{
			get{ return _PowerLevel; }
			set
            {
				if ( _PowerLevel != value  )
                {
					_PowerLevel = value ;
					_IsDirty = true;
				}
			}
		}

		public int RechargeLevel
		{
			get{ return _RechargeLevel; }
			set
            {
				if ( _RechargeLevel != value  )
                {
					_RechargeLevel = value ;
					_IsDirty = true;
				}
			}
		}


		#endregion Properties
		
        /// <summary>
        /// Clears only this struct's flag; Profile calls it on the stored field so the stored copy
        /// is affected.
        /// </summary>
        public void SetAsClean()
        {
            _IsDirty = false;
        }

		#region Creating

		/// <summary>
		/// Factory passed to ReadSavable; returns an unbought upgrade with zero levels.
		/// </summary>
		public static GrenadeUpgrade CreateGrenadeUpgrade()
		{
			return new GrenadeUpgrade();
		}

		#endregion Creating
		
		#region IO
		
        /// <summary>
        /// Writes Bought, PowerLevel and RechargeLevel as named children matching the XML Load's
        /// case labels.
        /// </summary>
        public void Save(XmlElement e, XmlSaveStream stream)
        {
            //Bought
			XmlElement bought  = stream.Create("Bought", _Bought  ); e.AppendChild(bought);
			//PowerLevel
			XmlElement powerLevel  = stream.Create("PowerLevel", _PowerLevel  ); e.AppendChild(powerLevel);
			//RechargeLevel
			XmlElement rechargeLevel  = stream.Create("RechargeLevel", _RechargeLevel  ); e.AppendChild(rechargeLevel);

        }

		/// <summary>
		/// Binary layout is one bool followed by two ints, consumed in that order by the binary
		/// Load.
		/// </summary>
		public void Save(BinarySaveStream stream)
        {
            //Bought
			stream.Write( _Bought );
			//PowerLevel
			stream.Write( _PowerLevel );
			//RechargeLevel
			stream.Write( _RechargeLevel );

        }

		/// <summary>
		/// Name-matched read; children not listed in the switch are skipped.
		/// </summary>
		public void Load(XmlElement e, XmlLoadStream stream)
        {

			for ( XmlElement c = e.FirstChild; c != null; c = e.GetNextSibling( c ) )
            {
				switch ( c.Name )
				{
			//Bought
				case "Bought":	_Bought = stream.ReadBoolean( c ) ; break; 
			//PowerLevel
				case "PowerLevel":	_PowerLevel = stream.ReadInt( c ) ; break; 
			//RechargeLevel
				case "RechargeLevel":	_RechargeLevel = stream.ReadInt( c ) ; break; 

				}
			}
			SetAsClean();
		}

        /// <summary>
        /// Positional read: the bool must come first, then the two ints, mirroring Save.
        /// </summary>
        public void Load(BinaryLoadStream stream)
        {
			//Bought
			_Bought = stream.ReadBoolean( ) ; 
			//PowerLevel
			_PowerLevel = stream.ReadInt( ) ; 
			//RechargeLevel
			_RechargeLevel = stream.ReadInt( ) ; 
			SetAsClean();
		}

		#endregion IO
		
	}
	/// <summary>
	/// Same shape as GrenadeUpgrade plus CountLevel; stored inline in Profile and checked by its
	/// IsDirty.
	/// </summary>
	public struct MortarUpgrade : ISavable
	{
		#region WhiteMagic
		#pragma warning disable

		bool _IsDirty;
        bool _Bought;
        int _PowerLevel;
        int _RechargeLevel;
        int _CountLevel;
		
		#pragma warning restore
		#endregion WhiteMagic
		
		#region Properties

		public bool IsDirty
		{
			get
			{
				return _IsDirty;
			}
		}

		public bool Bought
		{
			get{ return _Bought; }
			set
            {
				if ( _Bought != value  )
                {
					_Bought = value ;
					_IsDirty = true;
				}
			}
		}

		public int PowerLevel
		{
			get{ return _PowerLevel; }
			set
            {
				if ( _PowerLevel != value  )
                {
					_PowerLevel = value ;
					_IsDirty = true;
				}
			}
		}

		public int RechargeLevel
		{
			get{ return _RechargeLevel; }
			set
            {
				if ( _RechargeLevel != value  )
                {
					_RechargeLevel = value ;
					_IsDirty = true;
				}
			}
		}

		public int CountLevel
		{
			get{ return _CountLevel; }
			set
            {
				if ( _CountLevel != value  )
                {
					_CountLevel = value ;
					_IsDirty = true;
				}
			}
		}


		#endregion Properties
		
        /// <summary>
        /// Clears only this struct's flag; Profile.SetAsClean calls it on the stored field.
        /// </summary>
        public void SetAsClean()
        {
            _IsDirty = false;
        }

		#region Creating

		/// <summary>
		/// Factory passed to ReadSavable; returns an unbought upgrade with zero levels.
		/// </summary>
		public static MortarUpgrade CreateMortarUpgrade()
		{
			return new MortarUpgrade();
		}

		#endregion Creating
		
		#region IO
		
        public void Save(XmlElement e, XmlSaveStream stream)
        {
            //Bought
			XmlElement bought  = stream.Create("Bought", _Bought  ); e.AppendChild(bought);
			//PowerLevel
			XmlElement powerLevel  = stream.Create("PowerLevel", _PowerLevel  ); e.AppendChild(powerLevel);
			//RechargeLevel
			XmlElement rechargeLevel  = stream.Create("RechargeLevel", _RechargeLevel  ); e.AppendChild(rechargeLevel);
			//CountLevel
			XmlElement countLevel  = stream.Create("CountLevel", _CountLevel  ); e.AppendChild(countLevel);

        }

		/// <summary>
		/// Binary layout is a bool then three ints, in the order the binary Load reads them.
		/// </summary>
		public void Save(BinarySaveStream stream)
        {
            //Bought
			stream.Write( _Bought );
			//PowerLevel
			stream.Write( _PowerLevel );
			//RechargeLevel
			stream.Write( _RechargeLevel );
			//CountLevel
			stream.Write( _CountLevel );

        }

		/// <summary>
		/// Name-matched read; missing children keep their current values.
		/// </summary>
		public void Load(XmlElement e, XmlLoadStream stream)
        {

			for ( XmlElement c = e.FirstChild; c != null; c = e.GetNextSibling( c ) )
            {
				switch ( c.Name )
				{
			//Bought
				case "Bought":	_Bought = stream.ReadBoolean( c ) ; break; 
			//PowerLevel
				case "PowerLevel":	_PowerLevel = stream.ReadInt( c ) ; break; 
			//RechargeLevel
				case "RechargeLevel":	_RechargeLevel = stream.ReadInt( c ) ; break; 
			//CountLevel
				case "CountLevel":	_CountLevel = stream.ReadInt( c ) ; break; 

				}
			}
			SetAsClean();
		}

        /// <summary>
        /// Positional read mirroring Save: Bought, PowerLevel, RechargeLevel, CountLevel.
        /// </summary>
        public void Load(BinaryLoadStream stream)
        {
			//Bought
			_Bought = stream.ReadBoolean( ) ; 
			//PowerLevel
			_PowerLevel = stream.ReadInt( ) ; 
			//RechargeLevel
			_RechargeLevel = stream.ReadInt( ) ; 
			//CountLevel
			_CountLevel = stream.ReadInt( ) ; 
			SetAsClean();
		}

		#endregion IO
		
	}
	/// <summary>
	/// Purchase state and three levels for the armor; stored inline in Profile and cleaned with it.
	/// </summary>
	public struct ArmorUpgrade : ISavable
	{
		#region WhiteMagic
		#pragma warning disable

		bool _IsDirty;
        bool _Bought;
        int _PowerLevel;
        int _ReloadTimeLevel;
        int _ScoreFactorLevel;
		
		#pragma warning restore
		#endregion WhiteMagic
		
		#region Properties

		public bool IsDirty
		{
			get
			{
				return _IsDirty;
			}
		}

		public bool Bought
		{
			get{ return _Bought; }
			set
            {
				if ( _Bought != value  )
                {
					_Bought = value ;
					_IsDirty = true;
				}
			}
		}

		public int PowerLevel
		{
			get{ return _PowerLevel; }
			set
            {
				if ( _PowerLevel != value  )
                {
					_PowerLevel = value ;
					_IsDirty = true;
				}
			}
		}

		public int ReloadTimeLevel
		{
			get{ return _ReloadTimeLevel; }
			set
            {
				if ( _ReloadTimeLevel != value  )
                {
					_ReloadTimeLevel = value ;
					_IsDirty = true;
				}
			}
		}

		public int ScoreFactorLevel
		{
			get{ return _ScoreFactorLevel; }
			set
            {
				if ( _ScoreFactorLevel != value  )
                {
					_ScoreFactorLevel = value ;
					_IsDirty = true;
				}
			}
		}


		#endregion Properties
		
        /// <summary>
        /// Clears only this struct's flag; the profile's cascade reaches it through the stored
        /// field.
        /// </summary>
        public void SetAsClean()
        {
            _IsDirty = false;
        }

		#region Creating

		/// <summary>
		/// Factory passed to ReadSavable; returns an unbought upgrade with zero levels.
		/// </summary>
		public static ArmorUpgrade CreateArmorUpgrade()
		{
			return new ArmorUpgrade();
		}

		#endregion Creating
		
		#region IO
		
        public void Save(XmlElement e, XmlSaveStream stream)
        {
            //Bought
			XmlElement bought  = stream.Create("Bought", _Bought  ); e.AppendChild(bought);
			//PowerLevel
			XmlElement powerLevel  = stream.Create("PowerLevel", _PowerLevel  ); e.AppendChild(powerLevel);
			//ReloadTimeLevel
			XmlElement reloadTimeLevel  = stream.Create("ReloadTimeLevel", _ReloadTimeLevel  ); e.AppendChild(reloadTimeLevel);
			//ScoreFactorLevel
			XmlElement scoreFactorLevel  = stream.Create("ScoreFactorLevel", _ScoreFactorLevel  ); e.AppendChild(scoreFactorLevel);

        }

		/// <summary>
		/// Binary layout is a bool then three ints; the binary Load reads the same four values in
		/// this order.
		/// </summary>
		public void Save(BinarySaveStream stream)
        {
            //Bought
			stream.Write( _Bought );
			//PowerLevel
			stream.Write( _PowerLevel );
			//ReloadTimeLevel
			stream.Write( _ReloadTimeLevel );
			//ScoreFactorLevel
			stream.Write( _ScoreFactorLevel );

        }

		/// <summary>
		/// Name-matched read; element names must equal those written by the XML Save.
		/// </summary>
		public void Load(XmlElement e, XmlLoadStream stream)
        {

			for ( XmlElement c = e.FirstChild; c != null; c = e.GetNextSibling( c ) )
            {
				switch ( c.Name )
				{
			//Bought
				case "Bought":	_Bought = stream.ReadBoolean( c ) ; break; 
			//PowerLevel
				case "PowerLevel":	_PowerLevel = stream.ReadInt( c ) ; break; 
			//ReloadTimeLevel
				case "ReloadTimeLevel":	_ReloadTimeLevel = stream.ReadInt( c ) ; break; 
			//ScoreFactorLevel
				case "ScoreFactorLevel":	_ScoreFactorLevel = stream.ReadInt( c ) ; break; 

				}
			}
			SetAsClean();
		}

        /// <summary>
        /// Positional read mirroring Save: Bought, PowerLevel, ReloadTimeLevel, ScoreFactorLevel.
        /// </summary>
        public void Load(BinaryLoadStream stream)
        {
			//Bought
			_Bought = stream.ReadBoolean( ) ; 
			//PowerLevel
			_PowerLevel = stream.ReadInt( ) ; 
			//ReloadTimeLevel
			_ReloadTimeLevel = stream.ReadInt( ) ; 
			//ScoreFactorLevel
			_ScoreFactorLevel = stream.ReadInt( ) ; 
			SetAsClean();
		}

		#endregion IO
		
	}
	/// <summary>
	/// One entry of the profile's booster array, pairing an item id with a level. Nothing here
	/// prevents two entries with the same ItemId.
	/// </summary>
	public struct BoosterUpgrade : ISavable
	{
		#region WhiteMagic
		#pragma warning disable

		bool _IsDirty;
        int _ItemId;
        int _Level;
		
		#pragma warning restore
		#endregion WhiteMagic
		
		#region Properties

		public bool IsDirty
		{
			get
			{
				return _IsDirty;
			}
		}

		public int ItemId
		{
			get{ return _ItemId; }
			set
            {
				if ( _ItemId != value  )
                {
					_ItemId = value ;
					_IsDirty = true;
				}
			}
		}

		public int Level
		{
			get{ return _Level; }
			set
            {
				if ( _Level != value  )
                {
					_Level = value ;
					_IsDirty = true;
				}
			}
		}


		#endregion Properties
		
        /// <summary>
        /// Reached through Profile.SetAsClean, which calls it on each array element in place.
        /// </summary>
        public void SetAsClean()
        {
            _IsDirty = false;
        }

		#region Creating

		/// <summary>
		/// Factory passed to ReadSavableArray for each booster element; ItemId and Level start at
		/// 0.
		/// </summary>
		public static BoosterUpgrade CreateBoosterUpgrade()
		{
			return new BoosterUpgrade();
		}

		#endregion Creating
		
		#region IO
		
        public void Save(XmlElement e, XmlSaveStream stream)
        {
            //ItemId
			XmlElement itemId  = stream.Create("ItemId", _ItemId  ); e.AppendChild(itemId);
			//Level
			XmlElement level  = stream.Create("Level", _Level  ); e.AppendChild(level);

        }

		/// <summary>
		/// Binary layout is two ints, ItemId then Level.
		/// </summary>
		public void Save(BinarySaveStream stream)
        {
            //ItemId
			stream.Write( _ItemId );
			//Level
			stream.Write( _Level );

        }

		/// <summary>
		/// Name-matched read of the two ints; absent children keep their current values.
		/// </summary>
		public void Load(XmlElement e, XmlLoadStream stream)
        {

			for ( XmlElement c = e.FirstChild; c != null; c = e.GetNextSibling( c ) )
            {
				switch ( c.Name )
				{
			//ItemId
				case "ItemId":	_ItemId = stream.ReadInt( c ) ; break; 
			//Level
				case "Level":	_Level = stream.ReadInt( c ) ; break; 

				}
			}
			SetAsClean();
		}

        /// <summary>
        /// Positional read mirroring Save: ItemId first, then Level.
        /// </summary>
        public void Load(BinaryLoadStream stream)
        {
			//ItemId
			_ItemId = stream.ReadInt( ) ; 
			//Level
			_Level = stream.ReadInt( ) ; 
			SetAsClean();
		}

		#endregion IO
		
	}
	/// <summary>
	/// Purchase state and recharge level for changing character; stored inline in Profile and
	/// polled by its IsDirty.
	/// </summary>
	public struct ChangeCharUpgrade : ISavable
	{
		#region WhiteMagic
		#pragma warning disable

		bool _IsDirty;
        bool _Bought;
        int _RechargeLevel;
		
		#pragma warning restore
		#endregion WhiteMagic
		
		#region Properties

		public bool IsDirty
		{
			get
			{
				return _IsDirty;
			}
		}

		public bool Bought
		{
			get{ return _Bought; }
			set
            {
				if ( _Bought != value  )
                {
					_Bought = value ;
					_IsDirty = true;
				}
			}
		}

		public int RechargeLevel
		{
			get{ return _RechargeLevel; }
			set
            {
				if ( _RechargeLevel != value  )
                {
					_RechargeLevel = value ;
					_IsDirty = true;
				}
			}
		}


		#endregion Properties
		
        /// <summary>
        /// Clears only this struct's flag; Profile.SetAsClean calls it on the stored field.
        /// </summary>
        public void SetAsClean()
        {
            _IsDirty = false;
        }

		#region Creating

		/// <summary>
		/// Factory passed to ReadSavable; returns an unbought upgrade with level 0.
		/// </summary>
		public static ChangeCharUpgrade CreateChangeCharUpgrade()
		{
			return new ChangeCharUpgrade();
		}

		#endregion Creating
		
		#region IO
		
        public void Save(XmlElement e, XmlSaveStream stream)
        {
            //Bought
			XmlElement bought  = stream.Create("Bought", _Bought  ); e.AppendChild(bought);
			//RechargeLevel
			XmlElement rechargeLevel  = stream.Create("RechargeLevel", _RechargeLevel  ); e.AppendChild(rechargeLevel);

        }

		/// <summary>
		/// Binary layout is a bool then an int, read back in that order.
		/// </summary>
		public void Save(BinarySaveStream stream)
        {
            //Bought
			stream.Write( _Bought );
			//RechargeLevel
			stream.Write( _RechargeLevel );

        }

		/// <summary>
		/// Name-matched read of Bought and RechargeLevel; other children are ignored.
		/// </summary>
		public void Load(XmlElement e, XmlLoadStream stream)
        {

			for ( XmlElement c = e.FirstChild; c != null; c = e.GetNextSibling( c ) )
            {
				switch ( c.Name )
				{
			//Bought
				case "Bought":	_Bought = stream.ReadBoolean( c ) ; break; 
			//RechargeLevel
				case "RechargeLevel":	_RechargeLevel = stream.ReadInt( c ) ; break; 

				}
			}
			SetAsClean();
		}

        /// <summary>
        /// Positional read mirroring Save, then a final clean so the loaded value reports no
        /// change.
        /// </summary>
        public void Load(BinaryLoadStream stream)
        {
			//Bought
			_Bought = stream.ReadBoolean( ) ; 
			//RechargeLevel
			_RechargeLevel = stream.ReadInt( ) ; 
			SetAsClean();
		}

		#endregion IO
		
	}
	
	#endregion Subclasses
}
