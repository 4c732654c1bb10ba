namespace Ixberex
{
    /// <summary>
    /// A UI prefab known by a path relative to PREFIX_PATH. The full resource path is
    /// string.Format(PREFIX_PATH, path), e.g. "Resources/UI/Panels/{0}" and "GamePanel/HomePanel"
    /// give "Resources/UI/Panels/GamePanel/HomePanel".
    /// </summary>
    public class PageData
    {
        public static string PREFIX_PATH = "Resources/UI/Panels/{0}";

        private readonly string m_Path;

        public PageData(string path)
        {
            m_Path = path;
        }

        public string fullPath
        {
            get
            {
                return string.Format(PREFIX_PATH, m_Path);
            }
        }
    }
}
