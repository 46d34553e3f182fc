// Stand-in for the PDF service: reads and updates AcroForm fields for GetAcroForm and UpdateField.
package com.so.pdfService;

import java.io.IOException;
import java.util.ArrayList;
import java.util.List;
import org.apache.pdfbox.cos.COSName;
import org.apache.pdfbox.pdmodel.PDDocument;
import org.apache.pdfbox.pdmodel.PDPage;
import org.apache.pdfbox.pdmodel.PDResources;
import org.apache.pdfbox.pdmodel.font.PDFont;
import org.apache.pdfbox.pdmodel.interactive.annotation.PDAnnotation;
import org.apache.pdfbox.pdmodel.interactive.annotation.PDAnnotationWidget;
import org.apache.pdfbox.pdmodel.interactive.annotation.PDAppearanceDictionary;
import org.apache.pdfbox.pdmodel.interactive.annotation.PDAppearanceEntry;
import org.apache.pdfbox.pdmodel.interactive.digitalsignature.PDSignature;
import org.apache.pdfbox.pdmodel.interactive.form.PDAcroForm;
import org.apache.pdfbox.pdmodel.interactive.form.PDCheckBox;
import org.apache.pdfbox.pdmodel.interactive.form.PDChoice;
import org.apache.pdfbox.pdmodel.interactive.form.PDComboBox;
import org.apache.pdfbox.pdmodel.interactive.form.PDField;
import org.apache.pdfbox.pdmodel.interactive.form.PDPushButton;
import org.apache.pdfbox.pdmodel.interactive.form.PDRadioButton;
import org.apache.pdfbox.pdmodel.interactive.form.PDSignatureField;
import org.apache.pdfbox.pdmodel.interactive.form.PDTerminalField;
import org.apache.pdfbox.pdmodel.interactive.form.PDTextField;
import org.apache.pdfbox.pdmodel.interactive.form.PDVariableText;

/** Maps PDFBox fields to the Field message and back. */
final class Forms {
    /** The standard 14 fonts in the order of the client's Font enum. */
    private static final String[] FONTS = {"Courier-BoldOblique", "Courier-Bold", "Courier-Oblique", "Courier",
        "Helvetica-BoldOblique", "Helvetica-Bold", "Helvetica-Oblique", "Helvetica", "Symbol",
        "Times-BoldItalic", "Times-Bold", "Times-Italic", "Times-Roman", "ZapfDingbats"};
    private static final int HELVETICA = 7;
    private static final int NO_TOGGLE_TO_OFF = 1 << 14;

    private Forms() {
    }

    /** Every terminal field with all the sub-messages of its kind and one position per widget. */
    static GetAcroFormReply read(PDDocument pdf) throws IOException {
        GetAcroFormReply.Builder reply = GetAcroFormReply.newBuilder();
        PDAcroForm form = pdf.getDocumentCatalog().getAcroForm();
        if (form == null)
            return reply.build();
        for (PDField field : form.getFieldTree()) {
            if (!(field instanceof PDTerminalField))
                continue;
            Field.Builder message = Field.newBuilder()
                .setName(field.getFullyQualifiedName())
                .setCommonFlags(CommonFlags.newBuilder().setFieldType(field.getFieldType())
                    .setFieldFlags(FieldFlags.newBuilder().setReadOnly(field.isReadOnly())
                        .setRequired(field.isRequired()).setNoExport(field.isNoExport())));
            for (PDAnnotationWidget widget : ((PDTerminalField) field).getWidgets())
                message.addPositions(position(pdf, widget));
            if (message.getPositionsCount() == 0)
                message.addPositions(Position.getDefaultInstance());

            if (field instanceof PDPushButton)
                message.setButtonFlags(ButtonFlags.newBuilder().setPushButton(true));
            else if (field instanceof PDCheckBox)
                message.setButtonFlags(ButtonFlags.newBuilder().setChecked(((PDCheckBox) field).isChecked()));
            else if (field instanceof PDRadioButton)
                message.setButtonFlags(radio((PDRadioButton) field));
            else if (field instanceof PDTextField) {
                PDTextField text = (PDTextField) field;
                message.setTextState(TextState.newBuilder().setText(orEmpty(text.getValue()))
                    .setMultiLine(text.isMultiline()).setPassword(text.isPassword()).setFileSelect(text.isFileSelect())
                    .setDoNotSpellCheck(text.doNotSpellCheck()).setDoNotScroll(text.doNotScroll()).setMaxLen(text.getMaxLen()));
                message.setTextAppearance(appearance(form, text));
            } else if (field instanceof PDChoice) {
                PDChoice choice = (PDChoice) field;
                message.setChoiceState(ChoiceState.newBuilder()
                    .addAllChoices(choice.getOptionsExportValues()).addAllSelection(choice.getValue())
                    .setCombo(choice.isCombo()).setEdit(choice instanceof PDComboBox && ((PDComboBox) choice).isEdit())
                    .setSort(choice.isSort()).setMultiSelect(choice.isMultiSelect())
                    .setDoNotSpellCheck(choice.isDoNotSpellCheck()).setCommitOnSetChange(choice.isCommitOnSelChange())
                    .addAllOptionDisplayValues(choice.getOptionsDisplayValues()));
                message.setTextAppearance(appearance(form, choice));
            } else if (field instanceof PDSignatureField)
                message.setSignatureInfo(signatureInfo(((PDSignatureField) field).getSignature()));
            reply.addFields(message);
        }
        return reply.build();
    }

    /** Applies the value and the read-only flag of the message to the field. */
    static void update(PDField field, Field message) throws IOException {
        if (field instanceof PDCheckBox) {
            if (message.getButtonFlags().getChecked())
                ((PDCheckBox) field).check();
            else
                ((PDCheckBox) field).unCheck();
        } else if (field instanceof PDRadioButton) {
            List<String> selection = message.getButtonFlags().getRadioState().getSelectionList();
            ((PDRadioButton) field).setValue(selection.isEmpty() || selection.get(0).isEmpty() ? "Off" : selection.get(0));
        } else if (field instanceof PDChoice) {
            List<String> selection = message.getChoiceState().getSelectionList();
            if (selection.size() == 1)
                ((PDChoice) field).setValue(selection.get(0));
            else
                ((PDChoice) field).setValue(selection);
        }
        else if (field instanceof PDTextField)
            ((PDTextField) field).setValue(message.getTextState().getText());
        field.setReadOnly(message.getCommonFlags().getFieldFlags().getReadOnly());
    }

    /** Choices are the export values of the widgets, in widget (and position) order. */
    private static ButtonFlags radio(PDRadioButton radio) {
        List<String> choices = new ArrayList<>(radio.getExportValues());
        if (choices.isEmpty())
            for (PDAnnotationWidget widget : radio.getWidgets())
                choices.add(onValue(widget));
        return ButtonFlags.newBuilder().setRadio(true)
            .setNoToggleToOff((radio.getFieldFlags() & NO_TOGGLE_TO_OFF) != 0)
            .setRadiosInUnison(radio.isRadiosInUnison())
            .setRadioState(RadioState.newBuilder().addAllChoices(choices).addSelection(radio.getValue()))
            .build();
    }

    private static String onValue(PDAnnotationWidget widget) {
        PDAppearanceDictionary appearance = widget.getAppearance();
        PDAppearanceEntry normal = appearance == null ? null : appearance.getNormalAppearance();
        if (normal != null && normal.isSubDictionary())
            for (COSName state : normal.getSubDictionary().keySet())
                if (!COSName.Off.equals(state))
                    return state.getName();
        return "";
    }

    private static SignatureInfo signatureInfo(PDSignature signature) {
        if (signature == null)
            return SignatureInfo.getDefaultInstance();
        return SignatureInfo.newBuilder().setName(orEmpty(signature.getName())).setReason(orEmpty(signature.getReason()))
            .setLocation(orEmpty(signature.getLocation())).setContactInfo(orEmpty(signature.getContactInfo()))
            .setTime(signature.getSignDate() == null ? 0 : signature.getSignDate().getTimeInMillis()).build();
    }

    /** Font, size and colour (0..1; a gray level in all three) of the field's default appearance string. */
    private static TextAppearance appearance(PDAcroForm form, PDVariableText field) throws IOException {
        TextAppearance.Builder appearance = TextAppearance.newBuilder().setFontIndex(HELVETICA);
        String da = field.getDefaultAppearance();
        List<String> operands = new ArrayList<>();
        for (String token : da == null ? new String[0] : da.trim().split("\\s+")) {
            int n = operands.size();
            if (token.equals("Tf") && n >= 2) {
                appearance.setFontIndex(fontIndex(form.getDefaultResources(), operands.get(n - 2).substring(1)));
                appearance.setFontSize((int) Float.parseFloat(operands.get(n - 1)));
            } else if (token.equals("g") && n >= 1) {
                double gray = Double.parseDouble(operands.get(n - 1));
                appearance.setRed(gray).setGreen(gray).setBlue(gray).setIsGray(true);
            } else if (token.equals("rg") && n >= 3)
                appearance.setRed(Double.parseDouble(operands.get(n - 3))).setGreen(Double.parseDouble(operands.get(n - 2)))
                    .setBlue(Double.parseDouble(operands.get(n - 1))).setIsGray(false);
            else if (token.equals("k") && n >= 4) {
                double black = 1 - Double.parseDouble(operands.get(n - 1));
                appearance.setRed((1 - Double.parseDouble(operands.get(n - 4))) * black)
                    .setGreen((1 - Double.parseDouble(operands.get(n - 3))) * black)
                    .setBlue((1 - Double.parseDouble(operands.get(n - 2))) * black).setIsGray(false);
            } else {
                operands.add(token);
                continue;
            }
            operands.clear();
        }
        return appearance.build();
    }

    /** The standard 14 font closest to the font that the resource name stands for (Helvetica for sans serif fonts). */
    private static int fontIndex(PDResources resources, String resourceName) throws IOException {
        PDFont font = resources == null ? null : resources.getFont(COSName.getPDFName(resourceName));
        String name = font == null || font.getName() == null ? resourceName : font.getName();
        name = name.substring(name.indexOf('+') + 1);
        for (int i = 0; i < FONTS.length; i++)
            if (FONTS[i].equalsIgnoreCase(name))
                return i;
        String lower = name.toLowerCase();
        if (lower.contains("symbol"))
            return 8;
        if (lower.contains("zapf") || lower.contains("dingbat"))
            return 13;
        boolean bold = lower.contains("bold"), italic = lower.contains("italic") || lower.contains("oblique");
        int family = lower.contains("courier") ? 0 : lower.contains("times") ? 9 : 4;
        return family + (bold && italic ? 0 : bold ? 1 : italic ? 2 : 3);
    }

    private static Position position(PDDocument pdf, PDAnnotationWidget widget) throws IOException {
        int index = widget.getPage() == null ? -1 : pdf.getPages().indexOf(widget.getPage());
        for (int i = 0; index < 0 && i < pdf.getNumberOfPages(); i++)
            for (PDAnnotation annotation : pdf.getPage(i).getAnnotations())
                if (annotation.getCOSObject() == widget.getCOSObject())
                    index = i;
        PDPage page = pdf.getPage(Math.max(index, 0));
        return PdfServiceImpl.position(page, Math.max(index, 0), widget.getRectangle());
    }

    private static String orEmpty(String value) {
        return value == null ? "" : value;
    }
}
