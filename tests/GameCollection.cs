// The engine stand-in and the game keep their state in statics: every test runs in one serial collection.
using Xunit;

[CollectionDefinition("Game", DisableParallelization = true)]
public class GameCollection
{
}
