using UnityEngine;

namespace CasualPoker.View.Localization
{
    /// <summary>
    /// Данный компонент является альтернативой для LocalizationObject.
    /// Компонент LocalizationObject определяет ключ локализации для UILabel-а тогда, когда любое изменения Label задаются из кода.
    /// LocalizedLabel определяет ключ локализации для UILabel-а на основании текста установленного на объекте Label во время компоновки.
    /// При смене локали, текст компонента заменяется на новый ( перевод этого же ключа на новом языке) 
    /// </summary>
    [RequireComponent(typeof(UILabel))]
    public class LocalizedLabel : MonoBehaviour
    {
        private string _key;
        private UILabel _target;

        private void Awake()
        {
            _target = GetComponent<UILabel>();
            // The key is read in Awake, before Start replaces the text with its translation.
            // Reading it later would use translated text as the key.
            _key = _target.text;
        }

        private void Start()
        {
            UpdateLocalization();
            // Subscribes after the first translation. OnDestroy removes the subscription.
            Locale.OnLocaleSwitch += UpdateLocalization;
        }

        private void OnDestroy()
        {
            Locale.OnLocaleSwitch -= UpdateLocalization;
        }

        private void UpdateLocalization()
        {
            _target.text = Locale.GetText(_key);
        }
    }
}
