/*
 * Event data for DialogEvents that names the scene, the component and its kind, and the page
 * shown. Only this assembly can construct it.
 */
namespace Sig.SignAPI.Dialog
{
    public class DialogArgs
    {
        public string SceneName;
        public string ComponentName;
        public ComponentType ComponentType;

        public int PageNo;

        internal DialogArgs(string sceneName, string componentName, ComponentType component, int disPlayedPageNo)
        {
            SceneName = sceneName;
            ComponentName = componentName;
            ComponentType = component;
            PageNo = disPlayedPageNo;
        }
    }
}
