/// <summary>
/// Root of a theme scene: streams the theme's road chunks and holds the gameplay camera rig.
/// </summary>
public class ChunkSpawnerGraphic : ChunkSpawner {

	public Observer followCam;
}
