/*
 * Plain holder for one parameter description with public fields; its numeric limits start at -1
 * and several strings start empty.
 */
namespace Miletra.ResponseClasses
{
    class Parameter
    {
        public string name;

        public string inLocation;

        public string schema = "";

        public string type;

        public string format = "";

        public bool required;

        public string defaultValue = "";

        public int maximum = -1;

        public int minimum = -1;

        public int maxLength = -1;

        public int minLength = -1;

        public string enumList = "";
    }
}
