/*
 * Reads one public property from a named component on a target GameObject through reflection,
 * giving a value to format into localized text.
 */
using UnityEngine;
using System;
using System.Reflection;
using I18N;

[Serializable]
public struct I18nGettable
{
	public GameObject m_Target;
	public string m_PropertyName;

	public object Get()
	{
		if(null != m_Target)
		{
			// m_PropertyName must have the form 'Component/Property'; any other shape, or a
			// missing target, component, property or public getter, makes Get return null.
			var elements = m_PropertyName.Split ('/');

			if (elements.Length == 2)
			{
				var componentName = elements [0];
				var propertyName = elements [1];

				var component = m_Target.GetComponent (componentName);

				if (null != component)
				{
					var property = component.GetType().GetProperty(propertyName);

					if(property != null)
					{
						var get = property.GetGetMethod ();

						if (get != null)
							return get.Invoke (component, null);
					}
				}
			}
		}

		return null;
	}
}
