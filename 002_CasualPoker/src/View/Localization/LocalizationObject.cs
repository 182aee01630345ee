using System;
using System.Collections.Generic;
using UnityEngine;

namespace CasualPoker.View.Localization
{
    /// <summary>
    /// Класс отвечает за перевод текста всех UILabel на тот язык, который установлен в данный момет.
    /// Предварительно, нужно назначить на скрипт все лейблы, которые должны быть переведены.
    /// Текст переводится автоматом при запуске данного компонента.
    /// </summary>
    public class LocalizationObject : MonoBehaviour
    {
        /// <summary>
        /// Лейблы, текст которых требуется перевести.
        /// </summary>
        public UILabel[] Labels;
        
        public event Action OnLablesLocalized;

        public UIInput[] inputsWithDefaultText;
        /// <summary>
        /// Maps each translated label to its original text, which serves as its localization key.
        /// It is created in Awake so SetLabelKey can be called before Start.
        /// </summary>
        private Dictionary<UILabel, string> mLocLabels;

        void Awake()
        {
            mLocLabels = new Dictionary<UILabel, string>();
        }

        void Start()
        {
            // Проходим по всем лейблам, созадем их копии в словаре и переводим их текст на активный язык.

            if (Labels != null && Labels.Length > 0)
            {
                for (int i = 0; i < Labels.Length; i++)
                {
                    if (Labels[i] != null)
                    {
                        SetLabelKey(Labels[i]);
                    }
                }
            }

            // Подписываемся на событие смены локали.
            Locale.OnLocaleSwitch += UpdateLocalization;

            OnAfterLocalization();
        }

        /// <summary>
        /// Метод получает ключ лейбла, который станет окном перевода для него.
        /// После установки ключа и перевода, происходит обновление лейбла.
        /// </summary>
        /// <param name ="label"> Ссылка на компонент UILabel, текст которго требуется перевести.</param>
        public void SetLabelKey(UILabel label)
        {
            // The key is the label's current text with whitespace trimmed. Call this only while
            // the label still shows its key, not an already translated string.
            var key = label.text.Trim();
            // Dictionary.Add throws if the same label is registered twice, for example when it is
            // listed in Labels and also passed in from code.
            mLocLabels.Add(label, key);
            label.text = Locale.GetText(key);
        }


        /// <summary>
        /// Метод обновляет локализацю всех лейблов (переводит их текст на актуальный язык)
        /// </summary>
        public void UpdateLocalization()
        {
            foreach (var item in mLocLabels)
            {
                item.Key.text = Locale.GetText(item.Value);
            }

            OnAfterLocalization();
        }

        private void OnAfterLocalization()
        {
            // Input hints are copied from their labels after translation, so each hint shows the
            // current language.
            if (inputsWithDefaultText != null && inputsWithDefaultText.Length > 0)
            {
                foreach (var input in inputsWithDefaultText)
                {
                    // Inputs without a label are skipped, but a null entry in the array would
                    // throw here.
                    if (input.label != null)
                    {
                        input.defaultText = input.label.text;
                    }
                }
            }

            // Fires after every pass, the first one in Start and each one after a locale switch.
            OnLablesLocalized.Fire();
        }

        /// <summary>
        /// Функция отписывает объект от события смены локализации
        /// </summary>
        private void OnDestroy()
        {
            Locale.OnLocaleSwitch -= UpdateLocalization;
        }
    }
}
