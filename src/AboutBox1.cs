using System;
using System.Reflection;
using System.Windows.Forms;

namespace _renrotia
{
    /// <summary>
    /// Shows the product's name, version and copyright as the assembly gives them.
    /// </summary>
    public partial class AboutBox1 : Form
    {
        public AboutBox1()
        {
            // Must come first, because the labels are created here and are null before it runs.
            InitializeComponent();
            Assembly assembly = Assembly.GetExecutingAssembly();
            // Read once, the product name serves both the title and the first label.
            string product = ((AssemblyProductAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyProductAttribute))).Product;
            this.Text = "About " + product;
            labelProductName.Text = product;
            labelVersion.Text = "Version " + assembly.GetName().Version.ToString();
            labelCopyright.Text = ((AssemblyCopyrightAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyCopyrightAttribute))).Copyright;
        }
    }
}
