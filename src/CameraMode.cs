/// <summary>
/// Camera modes; Scenes builds one toggle button per name for cameraMode groups.
/// </summary>
public enum CameraMode
{
    Racing,
    RC
}
