/*
 * Puts a localized string into whichever TextMesh, GUIText or UI Text sits on the same GameObject,
 * refreshing it on enable, every frame or every physics step as the m_UpdateModes flags select.
 * Each refresh resolves m_I18nKey to a cached index and fetches the text from I18nManager in its
 * default language. It then applies the chosen case and fills the {0}, {1}… placeholders with
 * values read from m_Parameters.
 */
using UnityEngine;
using I18N;
using System.Globalization;
using System;
using UnityEngine.UI;

public class I18nTextSetter : MonoBehaviour
{
	/// <summary>
	/// Members are distinct bits, so they can be combined: a value of 3 refreshes on enable and
	/// every frame.
	/// </summary>
	[Serializable]
	public enum EUpdateMode
	{
		OnEnable = 1,
		OnUpdate = 2,
		OnFixedUdpate = 4,
	}

	[Serializable]
	public enum ECaseMode
	{
		Unchanged,
		UpperCase,
		LowerCase,
		Word,
	}

    [HideInInspector] public string m_I18nKey;

	public ECaseMode m_caseMode = ECaseMode.Unchanged;

	public I18nGettable[] m_Parameters;

    /// <summary>
    /// -1 means the key is not resolved yet; once the index is set, FindIndex skips the lookup.
    /// </summary>
    private int m_I18nIndex = -1;

	[EnumFlags]
	public EUpdateMode m_UpdateModes = EUpdateMode.OnEnable;

	void Awake()
	{
        m_I18nIndex = -1;
        FindIndex();
	}

	void OnEnable()
	{
		if ((m_UpdateModes & EUpdateMode.OnEnable) != 0)
		{
			SetText();
		}
	}

	void Update()
	{
		if ((m_UpdateModes & EUpdateMode.OnUpdate) != 0)
		{
			SetText();
		}
	}

	void FixedUpdate()
	{
		if ((m_UpdateModes & EUpdateMode.OnFixedUdpate) != 0)
		{	
			SetText();
		}
	}

    public void SetText()
    {
        FindIndex();

        string text = I18nManager.GetText(m_I18nIndex);

        TextInfo textInfo = CultureInfo.CurrentCulture.TextInfo;
        switch (m_caseMode)
        {
            case ECaseMode.LowerCase:
                {
                    text = textInfo.ToLower(text);
                    break;
                }
            case ECaseMode.UpperCase:
                {
                    text = textInfo.ToUpper(text);
                    break;
                }
            case ECaseMode.Word:
                {
                    text = textInfo.ToTitleCase(text);
                    break;
                }
        }

        // Case is changed before formatting, so parameter values keep their own case;
        // m_Parameters[i] fills placeholder {i}.
        if (m_Parameters.Length > 0)
        {
            object[] parameters = new object[m_Parameters.Length];
            for (int i = 0; i < m_Parameters.Length; ++i)
            {
                parameters[i] = m_Parameters[i].Get();
            }
            text = string.Format(text, parameters);
        }

        SetText(text);        
    }
    
    public void SetText(string formattedText)
    {
        TextMesh textMesh = (TextMesh)GetComponent(typeof(TextMesh));
        if (null != textMesh)
        {
            textMesh.text = formattedText;
        }

        GUIText guiText = (GUIText)GetComponent(typeof(GUIText));
        if (null != guiText)
        {
            guiText.text = formattedText;
        }

        Text uiText = (Text)GetComponent(typeof(Text));
        if (null != uiText)
        {
            uiText.text = formattedText;
            // Flags the Text graphic's material for a rebuild after the string changes.
            uiText.SetMaterialDirty();
        }
    }

    void FindIndex()
    {
        if (m_I18nIndex == -1)
        {
            m_I18nIndex = FindIndex(m_I18nKey);
        }
    }

    int FindIndex(string key)
    {
        EI18n index = EI18n.NULL;
        if (I18nFinder.Find(key, ref index))
        {
            return (int)index;
        }

        // An unresolved key maps to 0, which also passes the -1 check, so the lookup is not
        // retried.
        return 0;
    }
}
