namespace NorleTia.Social.FacebookNS
{
    /// <summary>
    /// Size of the profile pictures asked from Facebook.
    /// </summary>
    public static class FBPicture
    {
        private static int s_pictureHeight;

        public static void SetPictureHeight(int height)
        {
            s_pictureHeight = height;
        }
    }
}
