/*
 * Keeps the set of allowed tags; adding a tag already present or removing an absent one changes
 * nothing.
 */
using System.Collections.Generic;

public class PathFindAbility : Ability
{
    public HashSet<string> availableTags = new HashSet<string>();

    public void SetTagAvailability(string tag, bool available)
    {
        if (available)
        {
            availableTags.Add(tag);
        }
        else
        {
            availableTags.Remove(tag);
        }
    }
}
