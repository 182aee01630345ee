using System;
using System.Text;
using NorleTia.Utils;

namespace NorleTia.IxveVikUtils.Platform
{
	/// <summary>
	/// Класс для открытия почты на устройстве
	/// </summary>
	public static class MailHelper
	{
		/// <summary>
		/// Открывает установленный на устройстве почтовый клиент.
		/// </summary>
		/// <param name="email">Email.</param>
		/// <param name="subject">Subject.</param>
		/// <param name="body">Body.</param>
		public static void SendEmail(string email = "", string subject = "", string body = "")
		{
			// The address uses EscapeUriString so '@' stays as it is; subject and body use
			// EscapeDataString so '&', '=' and '?' in them cannot split the query.
			email = Uri.EscapeUriString(email);
			subject = Uri.EscapeDataString(subject);
			body = Uri.EscapeDataString(body);

			// Создадим тело письма
			StringBuilder sb = new StringBuilder();
			sb.Append("mailto:");
			sb.Append(email);
			sb.Append("?subject=");
			sb.Append(subject);
			sb.Append("&body=");
			sb.Append(body);

			// With all defaults the URL is "mailto:?subject=&body=".
			URLUtil.OpenURL(sb.ToString());
		}
	}
}
