namespace NorleTia.WinSystem
{
    /// <summary>
    /// Names a kind of window. Lower priority values sort first in the open queue (see
    /// BaseWindowInfo.priority). Two types are equal when their names are.
    /// </summary>
    public class WindowType
    {
        public WindowType(string nameId, int priority)
        {
            this.nameId = nameId;
            this.priority = priority;
        }

        public string nameId { get; private set; }

        public int priority { get; private set; }

        public override bool Equals(object obj)
        {
            var other = obj as WindowType;
            return other != null && other.nameId == nameId;
        }

        public override int GetHashCode()
        {
            return nameId != null ? nameId.GetHashCode() : 0;
        }

        public override string ToString()
        {
            return nameId;
        }
    }
}
