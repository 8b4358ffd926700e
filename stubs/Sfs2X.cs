// Stand-in for the SmartFoxServer 2X client API; no game server is run. Send keeps each request,
// in order, where the server's side can read it.
using System.Collections.Generic;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;

namespace Sfs2X {
	public class SmartFox {
		public Room LastJoinedRoom;
		public List<ExtensionRequest> sent = new List<ExtensionRequest>();

		public void Send (ExtensionRequest request) { sent.Add(request); }
	}
}

namespace Sfs2X.Entities {
	public class Room {
		public string Name;
	}
}

namespace Sfs2X.Entities.Data {
	public class SFSObject {
		Dictionary<string, object> data = new Dictionary<string, object>();

		public void PutInt (string key, int value) { data[key] = value; }
		public int GetInt (string key) { return (int) data[key]; }
	}
}

namespace Sfs2X.Requests {
	public class ExtensionRequest {
		public string command;
		public SFSObject parameters;
		public Room room;

		public ExtensionRequest (string command, SFSObject parameters, Room room) {
			this.command = command;
			this.parameters = parameters;
			this.room = room;
		}
	}
}
