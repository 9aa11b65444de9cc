namespace VideoConverter
{
    public partial class App
    {
    }
}
