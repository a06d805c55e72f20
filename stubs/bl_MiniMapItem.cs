// Stand-in for the minimap asset's item component: LevelsManager only declares an array of it.
public class bl_MiniMapItem : UnityEngine.MonoBehaviour
{
}
