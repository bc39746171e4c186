// Stand-in for engine namespaces that the scripts only name in using lines.
namespace UnityEngine.SceneManagement { }
namespace UnityEngine.UI { }
namespace UnityEngine.SocialPlatforms { }
