using System;

namespace SimpledialogFrameWork
{
    /// <summary>
    /// SimpleDialog Framework Component argument class.
    /// </summary>
    public class SDFWargs
    {

        /// <summary>
        /// Scene Name containing component
        /// </summary>
        public string SceneName;

        /// <summary>
        /// Component
        /// </summary>
        public SDFWComponentType Component;

        /// <summary>
        /// Component Name
        /// </summary>
        public string ComponentName;

        /// <summary>
        /// Button Clicked Or CheckBox/RadioButton Checked state.
        /// </summary>
        public bool Clicked_CheckedState;

        /// <summary>
        /// Radio button Group No
        /// </summary>
        public int RadioButtonGroupNo;

        /// <summary>
        /// Text on key if key pressed, else Empty String is passed
        /// </summary>
        public string KeyText;

        /// <summary>
        /// True when the event is raised while a sign box is active; defaults to false in the
        /// constructor.
        /// </summary>
        public bool SignBoxIsActive;

        /// <summary>
        /// SimpleDialog FrameWork Component's arguments.
        /// </summary>
        /// <param name="sceneName">Scene Name containing component</param>
        /// <param name="component">Component</param>
        /// <param name="componentName">Component's name</param>
        /// <param name="clickedOrChecked">Button clicked or CheckBox/RadioButton checked state.</param>
        /// <param name="radioButtonGroupNo">Radio Button Group Number</param>
        /// <param name="keyText">Text on key if key pressed, else Empty String is passed</param>
        public SDFWargs(string sceneName, SDFWComponentType component, string componentName, bool clickedOrChecked, int radioButtonGroupNo = 0, string keyText = "", bool signBoxIsActive = false)
        {

            SceneName = sceneName;
            Component = component;
            ComponentName = componentName;
            Clicked_CheckedState = clickedOrChecked;
            RadioButtonGroupNo = radioButtonGroupNo;
            KeyText = keyText;
            SignBoxIsActive = signBoxIsActive;
        }

        /// <summary>
        /// One field per line, for logging; null names or key text print as empty.
        /// </summary>
        public override string ToString()
        {
            string nl = Environment.NewLine;
            return $"Scene: {SceneName}{nl}Component: {Component}{nl}ComponentName: {ComponentName}{nl}Clicked_CheckedState: {Clicked_CheckedState}{nl}RadioButtonGroupNo: {RadioButtonGroupNo}{nl}KeyText: {KeyText}{nl}SignBoxIsActive: {SignBoxIsActive}.";
        }



    }
}
