namespace Core
{
    public class BaseCustomInfo
    {
        public string Key { get; set; }
        public string Name { get; set; }
        public int Number { get; set; }
    }
}
