// Stand-in for the Game Center sign-in service, which is not rebuilt. It is empty because the game
// only declares a field of it.
public class GameCenterSingleton {
}
