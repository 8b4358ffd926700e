using Sfs2X;

public class SFSManager {
	// The game's one connection to the server.
	public static SmartFox sfs = new SmartFox();
}
