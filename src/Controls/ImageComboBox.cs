/*
 * A ComboBox that paints its own items so each entry can show an icon from an ImageList beside its
 * text. Items of the nested ImageComboItem type are drawn with their image when their ImageIndex
 * is in range. Any other item, and the edit area, are drawn as text only. Text is always shifted
 * right by the image width, so labels line up whether or not an image is drawn. When
 * DropDownItemHeight is set, it overrides the measured height of every item.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace G2Map.Controls {
    public class ImageComboBox : ComboBox {
        public ImageList ImageList { get; set; }

        public int DropDownItemHeight { get; set; }

        public ImageComboBox()
            : base() {
            // Enables Image Combo Box
            this.DrawMode = DrawMode.OwnerDrawVariable;
            ImageList = new ImageList();
            // -1 means no override, and OnMeasureItem then falls back to the base measurement.
            DropDownItemHeight = -1;
        }

        protected override void OnMeasureItem(MeasureItemEventArgs e) {
            // Increases Item Height if needed.
            if (DropDownItemHeight != -1) { e.ItemHeight = DropDownItemHeight; return; }
            base.OnMeasureItem(e);
        }

        protected override void OnDrawItem(DrawItemEventArgs e) {
            // Draws next image for Combo Item

            // Draw Background.
            e.DrawBackground();

            // Creating String Format for Text.
            StringFormat frmString = new StringFormat();
            // Text is centred both ways inside the rectangle to the right of the image column.
            frmString.LineAlignment = StringAlignment.Center;
            frmString.Alignment = StringAlignment.Center;

            // Creating brush for drawing the selected text.
            using (SolidBrush brush = new SolidBrush(e.ForeColor)) {
                ImageComboItem item;
                // Index -1 is the edit portion of the control. It is drawn from the control's Text
                // at the top of the bounds, offset by the image width and without the centring
                // format.
                if (e.Index < 0) {
                    // Selected Text (indexed by -1)
                    e.Graphics.DrawString(this.Text, e.Font, brush, e.Bounds.Left + ImageList.ImageSize.Width, e.Bounds.Top);
                } else if (this.Items[e.Index] is ImageComboItem) {
                    // Get List item if it is a proper image combo item
                    item = (ImageComboItem)this.Items[e.Index];
                    // The range check keeps an index the list cannot hold from reaching
                    // ImageList.Draw: with three images, index 3 is drawn as text only.
                    if ((item.ImageIndex != -1) && (item.ImageIndex < ImageList.Images.Count)) {
                        // Draws image with text if it has image
                        ImageList.Draw(e.Graphics, e.Bounds.Left, e.Bounds.Top, item.ImageIndex);
                        // Example: with 16-pixel images and bounds starting at x 0 and 200 wide,
                        // the text is centred in a rectangle from x 16 that is 184 wide.
                        e.Graphics.DrawString(item.Text, e.Font, brush, new RectangleF(e.Bounds.Left + ImageList.ImageSize.Width,
                                                                                       e.Bounds.Top, e.Bounds.Width - ImageList.ImageSize.Width,
                                                                                       e.Bounds.Height), frmString);
                    } else {
                        // Draws text only if it has no image
                        e.Graphics.DrawString(item.Text, e.Font, brush, new RectangleF(e.Bounds.Left + ImageList.ImageSize.Width,
                                                                                       e.Bounds.Top, e.Bounds.Width - ImageList.ImageSize.Width,
                                                                                       e.Bounds.Height), frmString);
                    }
                } else {
                    // Draws regular text for a regular item.
                    e.Graphics.DrawString(this.Items[e.Index].ToString(), e.Font, brush, new RectangleF(e.Bounds.Left + ImageList.ImageSize.Width,
                                                                                                                e.Bounds.Top, e.Bounds.Width - ImageList.ImageSize.Width,
                                                                                                                e.Bounds.Height), frmString);
                }
            }
            frmString.Dispose();
            // Draw Focus Rectangle.
            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }

        public class ImageComboItem {
            public string Text { get; set; }
            public int ImageIndex { get; set; }

            public ImageComboItem()
                : base() {
                Text = null;
                // -1 marks an item with no image, which OnDrawItem draws as text only.
                ImageIndex = -1;
            }

            public ImageComboItem(string IText, int IImageIndex)
                : base() {
                Text = IText;
                ImageIndex = IImageIndex;
            }

            /// <summary>
            /// Returning Text lets the base ComboBox and the plain-text drawing path show the
            /// label.
            /// </summary>
            public override string ToString() {
                return Text;
            }
        }
    }
}
