// Stand-in for the Unity engine's UnityEngine.SocialPlatforms namespace, which GameManager imports.
namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser { }
}
