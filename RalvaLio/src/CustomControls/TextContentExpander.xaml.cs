/*
 * Extends the toolkit Expander into a header-and-text control whose XAML is compiled at build
 * time, and exposes its settings as bindable properties so markup can bind or style them. Each
 * property keeps its value in the bindable-property store through a matching CLR wrapper.
 * LabelStyle is the only value that code pushes into a child element: it is assigned to Heading,
 * the element that InitializeComponent creates. The description, hint, type and read-more
 * properties each send changes through a static callback that checks the incoming value's type and
 * then passes the old and new values to an instance handler.
 */
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace RalvaLio.CustomControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TextContentExpander : Expander
    { 
        public TextContentExpander()
        {
            // Builds the child tree from the compiled XAML and assigns named fields such as
            // Heading, which LabelStyleChanged dereferences later.
            InitializeComponent();
        }

        // The BindableProperty for the TextColor property.
        public static readonly BindableProperty TextColorProperty =
            BindableProperty.Create(
                propertyName: "TextColor",
                returnType: typeof(Color),
                declaringType: typeof(TextContentExpander),
                defaultValue: Color.Black
            );

        // The CLR wrapper to access above bindable properties easily.
        public Color TextColor
        {
            // GetValue returns Color.Black until a value is set or bound, so the cast always
            // receives a Color.
            get => (Color)GetValue(TextColorProperty);
            set => SetValue(TextColorProperty, value);
        }

        // The BindableProperty for the Text property.
        public static readonly BindableProperty TextProperty =
            BindableProperty.Create(
                propertyName: "Text",
                returnType: typeof(string),
                declaringType: typeof(TextContentExpander),
                defaultValue: null
            );

        // The CLR wrapper to access above bindable properties easily.
        public string Text
        {
            // Returns null until a value is set, because the default declared above is null.
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }


        // The BindableProperty for the ExpanderHeaderTextType property.
        public static readonly BindableProperty ExpanderHeaderTextTypeProperty =
               BindableProperty.Create(
                   propertyName: "ExpanderHeaderTextType",
                   returnType: typeof(ExpanderHeaderTextType),
                   declaringType: typeof(TextContentExpander),
                   defaultValue: ExpanderHeaderTextType.H3  
               );


        // The CLR wrapper to access above bindable properties easily.
        public ExpanderHeaderTextType ExpanderHeaderTextType
        {
            // Falls back to ExpanderHeaderTextType.H3 when nothing has been set.
            get => (ExpanderHeaderTextType)GetValue(ExpanderHeaderTextTypeProperty);
            set => SetValue(ExpanderHeaderTextTypeProperty, value);
        }

        // The BindableProperty for the UnderLineTitle  property.
        public static readonly BindableProperty UnderLineTitleProperty =
               BindableProperty.Create(
                   propertyName: "UnderLineTitle",
                   returnType: typeof(bool),
                   declaringType: typeof(TextContentExpander),
                   defaultValue: true  
               );


        // The CLR wrapper to access above bindable properties easily.
        public bool UnderLineTitle
        {
            // Reads true by default, so the title is underlined unless a caller turns it off.
            get => (bool)GetValue(UnderLineTitleProperty);
            set => SetValue(UnderLineTitleProperty, value);
        }




        // The BindableProperty for the LabelStyle  property.
        public static readonly BindableProperty LabelStyleProperty =
               BindableProperty.Create(
                   propertyName: "LabelStyle",
                   returnType: typeof(Style),
                   declaringType: typeof(TextContentExpander),
                   defaultValue: null,
                   propertyChanged: LabelStyleChanged
               );

        /// <summary>
        /// Runs after the stored value changes, because SetValue skips the callback when the new
        /// value equals the current one. It copies the style onto the Heading element.
        /// </summary>
        private static void LabelStyleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // Setting LabelStyle back to null returns here, so Heading keeps the last style it
            // received instead of reverting.
            if (newValue == null)
                return;

            (bindable as TextContentExpander).Heading.Style = (Style)newValue;
        }



        // The CLR wrapper to access above bindable properties easily.
        public Style LabelStyle
        {
            // Assigning a different Style here raises LabelStyleChanged, which applies the style
            // to Heading straight away.
            get => (Style)GetValue(LabelStyleProperty);
            set => SetValue(LabelStyleProperty, value);
        }

        // The BindableProperty for the IsExpandIndicatorVisible property.
        public static readonly BindableProperty IsExpandIndicatorVisibleProperty =
               BindableProperty.Create(
                   propertyName: "IsExpandIndicatorVisible",
                   returnType: typeof(bool),
                   declaringType: typeof(TextContentExpander),
                   defaultValue: true   
               );


        // The CLR wrapper to access above bindable properties easily.
        public bool IsExpandIndicatorVisible
        {
            get => (bool)GetValue(IsExpandIndicatorVisibleProperty);
            set => SetValue(IsExpandIndicatorVisibleProperty, value);
        }


        // The BindableProperty for the DescriptionText property.
        public static readonly BindableProperty DescriptionTextProperty =
               BindableProperty.Create(
                   propertyName: "DescriptionText",
                   returnType: typeof(string),
                   declaringType: typeof(TextContentExpander),
                   defaultValue: null,
                   propertyChanged: (obj, old, newV) =>
                   {
                       // The binding system passes the owner as a BindableObject, so it is cast
                       // back to reach the instance handler. A null result skips the forwarding
                       // below.
                       TextContentExpander target = obj as TextContentExpander;

                       // Null passes this check, so clearing the text still reaches the handler
                       // with a null new value. Only a value of some other type is dropped.
                       if (newV != null && !(newV is string))
                           return;

                       if (target != null)
                       {
                           // On the first change, old is the declared default of null, and casting
                           // null to string is valid.
                           string oldValueAsCorrectType = (string)old;
                           string newValueAsCorrectType = (string)newV;
                           // The store already holds newV at this point, so DescriptionText inside
                           // the handler returns the new value.
                           target.DescriptionTextChanged(oldValueAsCorrectType, newValueAsCorrectType);
                       }
                   }
               );



        // The CLR wrapper to access above bindable properties easily.
        public string DescriptionText
        {
            get => (string)GetValue(DescriptionTextProperty);
            set => SetValue(DescriptionTextProperty, value);
        }

        /// <summary>
        /// Receives the previous and current description text from the property callback, in that
        /// order.
        /// </summary>
        void DescriptionTextChanged(string oldDescriptionText, string newDescriptionText)
        { }



        // The BindableProperty for the IsDescriptionHintVisible property.
        public static readonly BindableProperty IsDescriptionHintVisibleProperty =
               BindableProperty.Create(
                   propertyName: "IsDescriptionHintVisible",
                   returnType: typeof(bool),
                   declaringType: typeof(TextContentExpander),
                   defaultValue: false,
                   propertyChanged: (obj, old, newV) =>
                   {
                       // The same cast-and-forward pattern as DescriptionText, applied to the
                       // hint-visibility flag.
                       TextContentExpander target = obj as TextContentExpander;

                       if (newV != null && !(newV is bool))
                           return;

                       if (target != null)
                       {
                           // Unboxes the previous value. It is false on the first change, because
                           // that is the declared default.
                           bool oldValueAsCorrectType = (bool)old;
                           bool newValueAsCorrectType = (bool)newV;
                           // Forwards both flags so the handler can tell a real toggle from a
                           // repeated value. The callback itself fires only on an actual change.
                           target.IsDescriptionHintVisibleChanged(oldValueAsCorrectType, newValueAsCorrectType);
                       }
                   }
               );



        // The CLR wrapper to access above bindable properties easily.
        public bool IsDescriptionHintVisible
        {
            get => (bool)GetValue(IsDescriptionHintVisibleProperty);
            set => SetValue(IsDescriptionHintVisibleProperty, value);
        }






        /// <summary>
        /// Receives the old and new hint-visibility flags from the static callback above.
        /// </summary>
        void IsDescriptionHintVisibleChanged(bool oldIsDescriptionHintVisible, bool newIsDescriptionHintVisible)
        {}




        // The BindableProperty for the DescriptionTextType property.
        public static readonly BindableProperty DescriptionTextTypeProperty =
               BindableProperty.Create(
                   propertyName: "DescriptionTextType",
                   returnType: typeof(TextType),
                   declaringType: typeof(TextContentExpander),
                   defaultValue: null,
                   propertyChanged: (obj, old, newV) =>
                   {
                       // Repeats the validation pattern for DescriptionTextType. A value that is
                       // not a TextType returns before any cast is attempted.
                       TextContentExpander target = obj as TextContentExpander;

                       if (newV != null && !(newV is TextType))
                           return;

                       if (target != null)
                       {
                           TextType oldValueAsCorrectType = (TextType)old;
                           TextType newValueAsCorrectType = (TextType)newV;
                           // Passes the previous and new TextType to the instance handler, with
                           // old first.
                           target.DescriptionTextTypeChanged(oldValueAsCorrectType, newValueAsCorrectType);
                       }
                   }
               );


         // The CLR wrapper to access above bindable properties easily.
        public TextType DescriptionTextType
        {
            // The getter unboxes whatever the store holds for this property.
            get => (TextType)GetValue(DescriptionTextTypeProperty);
            set => SetValue(DescriptionTextTypeProperty, value);
        }

        /// <summary>
        /// Receives the previous and new description TextType from the callback above.
        /// </summary>
        void DescriptionTextTypeChanged(TextType oldDescriptionTextType, TextType newDescriptionTextType)
        {
        }




        // The BindableProperty for the ReadMoreText property.
        public static readonly BindableProperty ReadMoreTextProperty =
               BindableProperty.Create(
                   propertyName: "ReadMoreText",
                   returnType: typeof(string),
                   declaringType: typeof(TextContentExpander),
                   defaultValue: null,
                   propertyChanged: (obj, old, newV) =>
                   {
                       // Same type-check-then-forward pattern for the read-more label text.
                       TextContentExpander target = obj as TextContentExpander;

                       if (newV != null && !(newV is string))
                           return;

                       if (target != null)
                       {
                           // The old value is null on the first change because the declared
                           // default is null.
                           string oldValueAsCorrectType = (string)old;
                           string newValueAsCorrectType = (string)newV;
                           // Hands both strings to the instance handler. A null new value means
                           // the text was cleared.
                           target.ReadMoreTextChanged(oldValueAsCorrectType, newValueAsCorrectType);
                       }
                   }
               );



        // The CLR wrapper to access above bindable properties easily.
        public string ReadMoreText
        {
            // Returns null until the read-more text is set.
            get => (string)GetValue(ReadMoreTextProperty);
            set => SetValue(ReadMoreTextProperty, value);
        }

        /// <summary>
        /// Receives the old and new read-more text whenever ReadMoreText changes.
        /// </summary>
        void ReadMoreTextChanged(string oldReadMoreText, string newReadMoreText)
        {
        }


    }
}
