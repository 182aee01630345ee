/*
 * Shows a clan event's author name in parentheses with NGUI color tags and shortens long names;
 * the label is hidden when the event has no valid author.
 */
using CasualPoker.Model.Clans.Events;
using UnityEngine;

public class CSAuthorLabel : MonoBehaviour
{
    private const string COLOR_TEXT = "[c][FFFFFF]([-][/c]%USER_NAME%[c][FFFFFF])[-][/c]";
    
    [SerializeField] protected int _maxCharsToShow;
    [SerializeField] protected UILabel _nameLabel;
    
    public void UpdateLabel(ClanEvent data)
    {
        _nameLabel.cachedGameObject.SetActive(data.isAuthorValid);
        if (data.isAuthorValid)
        {
            string authorName = data.author.name;
            
            if (authorName.Length > _maxCharsToShow)
            {
                // One character fewer than the limit is kept before the ellipsis: a limit of 10
                // and a 15-character name give 9 characters plus "...".
                authorName = authorName.Substring(0, _maxCharsToShow - 1);
                authorName += "...";
            }
            
            _nameLabel.text = COLOR_TEXT.Replace("%USER_NAME%", authorName);
        }
    }
}
