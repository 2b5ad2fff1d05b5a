/*
 * Carries an animation name, with optional system type, event type, content object and string
 * parameter, as event data; fields no constructor sets keep their defaults.
 */
using System;

public class AnimationEventArgs : EventArgs
{
    public string m_AnimationName;
    public EnumAnimateSystemType animateSystemType;
    public EnumAnimateEventType animateEventType;
    public System.Object content;
    public string param;

    public AnimationEventArgs(string animationName)
    {
        m_AnimationName = animationName;
    }

    public AnimationEventArgs(string animationName, EnumAnimateSystemType animateSystemType)
    {
        m_AnimationName = animationName;
        this.animateSystemType = animateSystemType;
    }

}
