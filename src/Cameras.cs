// Indexes of CameraManager.cameras.
public enum Cameras
{
    MainCamera = 0,
    BatsmanCamera = 1
}
