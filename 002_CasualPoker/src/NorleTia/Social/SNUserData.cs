namespace NorleTia.Social
{
    /// <summary>
    /// The signed-in user as the network describes them.
    /// </summary>
    public class SNUserData
    {
        public string id;
        public string firstName;
        public string lastName;
        public string locale;
        public string photoURL;

        public override string ToString()
        {
            return string.Format("id: {0}, name: {1} {2}", id, firstName, lastName);
        }
    }
}
