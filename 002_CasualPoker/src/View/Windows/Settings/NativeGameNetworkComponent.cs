/*
 * Settings block for a device social-network login. SetState takes a three-state flag: null hides
 * the block and both buttons, true shows only the logout button, and false shows only the login
 * button. Login and Logout forward to DeviceSNManager.
 */
using CasualPoker.Social;
using UnityEngine;

namespace CasualPoker.View.Windows.Settings
{
	//------------------------------------------------------------------------
    public class NativeGameNetworkComponent : MonoBehaviour
    {
		[SerializeField] protected GameObject _loginButton;
		[SerializeField] protected GameObject _logoutButton;

		//------------------------------------------------------------------------
		public void SetState(bool? isLoggedIn)
		{
			if(isLoggedIn == null) {
				gameObject.SetActive( false );
				_loginButton.SetActive( false );
				_logoutButton.SetActive( false );
			}
			else {
				gameObject.SetActive( true );
				_loginButton.SetActive( !isLoggedIn.Value );
				_logoutButton.SetActive( isLoggedIn.Value );
			}
		}

		//------------------------------------------------------------------------
		public void Login()
		{
			DeviceSNManager.Authorize();
		}
		
		//------------------------------------------------------------------------
		public void Logout()
		{
			DeviceSNManager.Logout();
		}
		
    }

}
