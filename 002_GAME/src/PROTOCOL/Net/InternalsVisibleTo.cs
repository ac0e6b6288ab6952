using System.Runtime.CompilerServices;

// The tests and the server stand-in use the game's internal packet types and handlers.
[assembly: InternalsVisibleTo("Tests")]
[assembly: InternalsVisibleTo("GameServer")]
