using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Norremex.Controls
{
    /// <summary>
    /// ComboBox.xaml 的交互逻辑
    /// </summary>
    public partial class ComboBox
    {
        #region Dependency Properties

        /// <summary>
        /// Defaults are shared by every instance. Brushes members are frozen, so no ComboBox can
        /// change another's default. The arrow is hidden and 15 wide unless set.
        /// </summary>
        public static readonly DependencyProperty ArrowVisibilityProperty = DependencyProperty.Register("ArrowVisibility", typeof(Visibility), typeof(ComboBox), new PropertyMetadata(Visibility.Collapsed));
        public static readonly DependencyProperty ArrowWidthProperty = DependencyProperty.Register("ArrowWidth", typeof(double), typeof(ComboBox), new PropertyMetadata(15.0));
        public static readonly DependencyProperty ArrowBackgroundProperty = DependencyProperty.Register("ArrowBackground", typeof(Brush), typeof(ComboBox), new PropertyMetadata(Brushes.LightBlue));
        public static readonly DependencyProperty ArrowMouseOverBackgroundProperty = DependencyProperty.Register("ArrowMouseOverBackground", typeof(Brush), typeof(ComboBox), new PropertyMetadata(Brushes.DarkBlue));
        public static readonly DependencyProperty ArrowPressedBackgroundProperty = DependencyProperty.Register("ArrowPressedBackground", typeof(Brush), typeof(ComboBox), new PropertyMetadata(Brushes.Blue));
        public static readonly DependencyProperty MouseOverForegroundProperty = DependencyProperty.Register("MouseOverForeground", typeof(Brush), typeof(ComboBox), new PropertyMetadata(Brushes.Black));
        public static readonly DependencyProperty PressedForegroundProperty = DependencyProperty.Register("PressedForeground", typeof(Brush), typeof(ComboBox), new PropertyMetadata(Brushes.Black));
        public static readonly DependencyProperty MouseOverBackgroundProperty = DependencyProperty.Register("MouseOverBackground", typeof(Brush), typeof(ComboBox), new PropertyMetadata(Brushes.Transparent));
        public static readonly DependencyProperty PressedBackgroundProperty = DependencyProperty.Register("PressedBackground", typeof(Brush), typeof(ComboBox), new PropertyMetadata(Brushes.Transparent));

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets a value indicated whether to show arrow dropdown.
        /// </summary>
        public Visibility ArrowVisibility
        {
            // XAML and bindings call GetValue and SetValue directly and skip these wrappers. Logic
            // added here would not run for them, so keep only the plain calls.
            get { return (Visibility)GetValue(ArrowVisibilityProperty); }
            set { SetValue(ArrowVisibilityProperty, value); }
        }

        /// <summary>
        /// Gets or sets the width of arrow button.
        /// </summary>
        public double ArrowWidth
        {
            get { return (double)GetValue(ArrowWidthProperty); }
            set { SetValue(ArrowWidthProperty, value); }
        }

        /// <summary>
        /// Gets or sets the brush of arrow background.
        /// </summary>
        public Brush ArrowBackground
        {
            get { return (Brush)GetValue(ArrowBackgroundProperty); }
            set { SetValue(ArrowBackgroundProperty, value); }
        }

        /// <summary>
        /// Gets or sets the brush of arrow mouse over background.
        /// </summary>
        public Brush ArrowMouseOverBackground
        {
            get { return (Brush)GetValue(ArrowMouseOverBackgroundProperty); }
            set { SetValue(ArrowMouseOverBackgroundProperty, value); }
        }

        /// <summary>
        /// Gets or sets the brush of arrow pressed background.
        /// </summary>
        public Brush ArrowPressedBackground
        {
            get { return (Brush)GetValue(ArrowPressedBackgroundProperty); }
            set { SetValue(ArrowPressedBackgroundProperty, value); }
        }

        /// <summary>
        /// Gets or sets the brush of mouse over foreground.
        /// </summary>
        public Brush MouseOverForeground
        {
            get { return (Brush)GetValue(MouseOverForegroundProperty); }
            set { SetValue(MouseOverForegroundProperty, value); }
        }

        /// <summary>
        /// Gets or sets the brush of pressed foreground.
        /// </summary>
        public Brush PressedForeground
        {
            get { return (Brush)GetValue(PressedForegroundProperty); }
            set { SetValue(PressedForegroundProperty, value); }
        }

        /// <summary>
        /// Gets or sets the brush of mouse over background.
        /// </summary>
        public Brush MouseOverBackground
        {
            get { return (Brush)GetValue(MouseOverBackgroundProperty); }
            set { SetValue(MouseOverBackgroundProperty, value); }
        }

        /// <summary>
        /// Gets or sets the brush of pressed background.
        /// </summary>
        public Brush PressedBackground
        {
            get { return (Brush)GetValue(PressedBackgroundProperty); }
            set { SetValue(PressedBackgroundProperty, value); }
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="ComboBox"/> class.
        /// </summary>
        public ComboBox()
        {
            // Loads the markup half of this partial class. Call it before touching named parts.
            InitializeComponent();
        }
    }
}
