// Stand-in plumbing: lets the host part (stubs/Player) and the tests reach the engine stand-in's scene roots.
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Player")]
[assembly: InternalsVisibleTo("Game.Tests")]
