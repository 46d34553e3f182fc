/*
 * Carries the details of one DialogEvents notification: the scene, component name and type that
 * raised it, and the displayed page number.
 */
namespace Sig.SignAPI.Dialog {
    public class DialogArgs {
        public string SceneName;
        public string ComponentName;
        public ComponentType ComponentType;
        public int PageNo;

        /// <summary>
        /// The constructor is internal, so only this assembly can create these arguments.
        /// </summary>
        internal DialogArgs(string sceneName, string componentName, ComponentType component, int disPlayedPageNo) {
            SceneName = sceneName;
            ComponentName = componentName;
            ComponentType = component;
            PageNo = disPlayedPageNo;
        }
    }
}
