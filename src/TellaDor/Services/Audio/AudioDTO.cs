/*
 * Small holders that name sound-engine events, parameters, states, switches, banks and playing
 * instances, either by numeric id or by name. Constructors given only an id leave the name empty,
 * and those given only a name set the ids to 0. GlobalAudioService posts events, sets states and
 * parameters by name, and builds aux sends by Id.
 */
using System;

namespace TellaDor.Services.Audio {

	[Serializable]
	public class AudioID {
		public uint Id;
		public string Name;

		/// <summary>
		/// The int is cast to uint, so a negative id wraps, e.g. -1 becomes 4294967295.
		/// </summary>
		public AudioID(int id) : this((uint)id, string.Empty) { }

		public AudioID(uint id) : this(id, string.Empty) { }

		public AudioID(string name) : this(0, name) { }

		public AudioID(uint id, string name)
		{
			Id = id;
			Name = name;
		}
	}

	public class AudioGroupID {
		public uint Id { get; }
		public uint GroupId { get; }
		public string Name { get; }
		public string GroupName { get; }

		public AudioGroupID(int id, int stateGroup) : this((uint)id, (uint)stateGroup, string.Empty, string.Empty) { }

		public AudioGroupID(uint id, int stateGroup) : this(id, (uint)stateGroup, string.Empty, string.Empty) { }

		public AudioGroupID(string name) : this(0, 0, name, string.Empty) { }

		/// <summary>
		/// The first argument is the state or switch name and the second its group, matching how
		/// SetState passes GroupName then Name.
		/// </summary>
		public AudioGroupID(string name, string group) : this(0, 0, name, group) { }

		public AudioGroupID(uint id, uint groupdId, string name, string groupName)
		{
			Id = id;
			GroupId = groupdId;
			Name = name;
			GroupName = groupName;
		}
	}

	public class AudioBankId
	{
		public string Name { get; }

		public AudioBankId(string name)
		{
			Name = name;
		}
	}

	public class PlayingAudioId
	{
		public uint Id { get; }

		public PlayingAudioId(uint id)
		{
			Id = id;
		}
	}
}
