/*
 * Lists, as 'FullTypeName/Property' strings, the public readable int, float, double and string
 * properties declared on a GameObject's components, which is the shape I18nGettable splits on '/'.
 * A 'None' entry can lead the list, and UnityEngine types can be left out.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using System.Reflection;

public struct I18nUtils
{
    static public string[] GetGettable(GameObject target, bool includeNone, bool includeUnityComponent)
    {
        List<string> gettables = new List<string> ();

		if (includeNone)
			gettables.Add ("None");

		if (null != target)
		{
            Component[] components = target.GetComponents(typeof(Component));

			foreach (var component in components)
			{
				if(!includeUnityComponent && component.GetType().ToString().StartsWith("UnityEngine."))
					continue;

				// DeclaredOnly leaves out inherited properties, so each component shows only the
				// properties its own class declares.
				foreach (var property in component.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
				{
					if(null != property.GetGetMethod())
					{
						bool valid = false;

						if ( property.PropertyType == typeof(int) 
							|| property.PropertyType == typeof(float) 
							|| property.PropertyType == typeof(double) 
							|| property.PropertyType == typeof(string))
						{ 
							valid = true;
						}

						if(valid)
						{
							gettables.Add( component.GetType().ToString() + "/" + property.Name);
						}
                    }
				}
			}
		}

		return gettables.ToArray ();
	}

    public class Void { }
}
